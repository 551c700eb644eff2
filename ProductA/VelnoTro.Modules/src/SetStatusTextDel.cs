/*
 * Declares a delegate that receives the status text to show.
 */
namespace VelnoTro.Modules
{
    public delegate void SetStatusTextDel(string statusText);
}
