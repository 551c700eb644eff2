/*
 * Declares the delegate signatures that container code uses for variable and container events,
 * progress callbacks, value-label access, and getting or setting values by row index. These types
 * carry no behavior themselves; they only fix the shapes that handlers and accessors must match.
 */
using System.Collections.Generic;
using VelnoTro.Core.Utils;
using DSContainer.Core.Interfaces;
using Utils.Messages;

namespace DSContainer.Core
{
  using Calculators;
  using DSContainer.Core.Csv;
  using DSContainer.Core.Serialization;
  using DSContainer.Core.Variables;

  public delegate void ContainerEventHandler(Container container);
  public delegate void VariableEventHandler(Container container, string varName, VariableType varType);
  /// <summary>
  /// The bool return lets a handler answer whoever raised the progress report, and that caller
  /// decides what the answer means.
  /// </summary>
  public delegate bool ProgressEventHandler(Container container, int percentCompleted);
  public delegate string ValueLabelGetter(int value);
  public delegate Dictionary<int, string> ValueLabelsGetter();
  public delegate void ValueLabelsSetter(Dictionary<int, string> labels);
  public delegate void SetMaxStringLength(byte length);
  public delegate int IntGetter();

  public delegate object Getter(int index);
  public delegate T Getter<T>(int index);
  public delegate void Setter(int index, object value);
  public delegate string StringGetter();
  public delegate void StringSetter(string value);
}
