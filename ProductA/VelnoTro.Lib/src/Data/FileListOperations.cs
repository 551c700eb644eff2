/*
 * Lists the two operations a file list can undergo: adding or removing.
 */
namespace VelnoTro.Lib.Data {
    public enum FileListOperations {
        AddFile,
        RemoveFile
    }
}
