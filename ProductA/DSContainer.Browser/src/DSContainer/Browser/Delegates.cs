namespace DSContainer.Browser
{
    /// <summary>
    /// Delegates of a handler that will be called whenever the application code page changes.
    /// </summary>
    /// <param name="newCodePage">
    /// The new application code page.
    /// </param>
    /// <param name="newContainer">
    /// The newly created container.
    /// </param>
    public delegate void CodePageChangedHandler(int newCodePage, DSContainer.Core.Container newContainer);
}
