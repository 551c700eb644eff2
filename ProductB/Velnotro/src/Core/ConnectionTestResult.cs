/*
 * Holds the outcome of a connection test as one of three result kinds, plus an optional redirect
 * string given at construction.
 */
namespace Velnotro.Core
{

    public class ConnectionTestResult
    {

        public ConnectionTestResult(ResultType result, string redirect = null)
        {

            Result = result;
            Redirect = redirect;

        }



        /// <summary>
        /// True only for Success; Portal and Failed both count as not succeeded.
        /// </summary>
        public bool Succeeded { get { return Result == ResultType.Success; } }

        public ResultType Result { get; private set; }


        public string Redirect { get; private set; }


        public enum ResultType { Success, Portal, Failed }


    }


}
