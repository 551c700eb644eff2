/*
 * Defines a row storage backend. Data is held in an untyped list, rows are added one at a time or
 * in bulk, and content is read from or written to binary streams, optionally with percent-progress
 * callbacks.
 */
using System.Collections;
using System.IO;
using DSContainer.Core.Serialization;

namespace DSContainer.Core.Storage
{
  using System;
  
  public delegate bool PercentCompletedDelegate(int percent);

  public interface IStorage
  {
    IList Data { get; set; }
    int Capacity { get; }
    Type StructureType { get; }
    Type StorageType { get; }
    int AddRow();
    void InternalBulkAddRows(int count);
    bool ReadFromStream(BinaryReader reader, int rowCount, int rowLength);
    bool ReadFromStream(BinaryReader reader, int rowCount, int rowLength, PercentCompletedDelegate onPercentCompleted);
    void WriteToStream(Saver saver, BinaryWriter writer);
  }
}
