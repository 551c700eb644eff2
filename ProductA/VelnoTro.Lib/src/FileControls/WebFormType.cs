/*
 * Lists web form kinds with explicit numeric values starting at one.
 */
namespace VelnoTro.Lib.FileControls
{
    public enum WebFormType
    {
        Project=1,
        Data=2,
        /// <summary>
        /// This is an alias with the value 1, so it compares equal to Project.
        /// </summary>
        Wdt_Project=Project
    }
}
