/*
 * Enumerates the storage types a variable can have, each tied to a fixed byte code.
 */
using System;

namespace DSContainer.Core.Variables
{
  public enum VariableType
  {
    Byte = 251,
    Int = 252,
    Long = 253,
    Float = 254,
    Double = 255,
    String = 244
  }
}
