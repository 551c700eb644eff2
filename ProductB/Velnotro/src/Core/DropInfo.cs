/*
 * Splits dropped path names into sorted, de-duplicated sets of existing directories and everything
 * else. It then answers whether the drop is exactly one file or exactly one directory.
 */
namespace Velnotro.Core;

public record DropInfo
{
  #region Private Members
  private SortedSet<string> _directories = new SortedSet<string>();
  private SortedSet<string> _files = new SortedSet<string>();
  #endregion
    
  public DropInfo(string[] fileNames)
  {
    foreach (var fileName in fileNames)
    {
      // Any path that is not an existing directory, including a missing one, counts as a file.
      if (Directory.Exists(fileName))
      {
        _directories.Add(fileName);
      }
      else
      {
        _files.Add(fileName);
      }
    }
  }

  private bool _handled;
  public bool Handled
  {
    get => _handled;
    set => _handled = value;
  }

  public IReadOnlyCollection<string> GetDirectories() =>
    _directories.ToArray();

  public IReadOnlyCollection<string> GetFiles() =>
    _files.ToArray();

  /// <summary>
  /// One file plus one directory counts as neither.
  /// </summary>
  public bool SingleFile =>
    _directories.Count == 0 && _files.Count == 1;

  public string? SingleFileName => 
    SingleFile
      ? _files.SingleOrDefault()
      : null;
  
  public bool SingleDirectory =>
    _directories.Count == 1 && _files.Count == 0;

  public string? SingleDirectoryName => SingleDirectory
    ? _directories.SingleOrDefault()
    : null;
}
