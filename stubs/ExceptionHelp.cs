// Stand-in for the controller's DRAVEVIO.Robotics.Dcl.ExceptionHelp, which cannot be had here.
using System;
using System.Runtime.ExceptionServices;

namespace DRAVEVIO.Robotics.Dcl
{
    /// <summary>
    /// Throws, rethrows and traces exceptions for the settings library.
    /// </summary>
    public static class ExceptionHelp
    {
        /// <summary>
        /// Throws a new GeneralException that names the source and method and wraps e.
        /// </summary>
        public static void GenerateException(object source, string method, Exception e)
        {
            GenerateException(source, method, e, null);
        }

        public static void GenerateException(object source, string method, Exception e, string info)
        {
            throw new GeneralException(Describe(source, method, e, info), e);
        }

        /// <summary>
        /// Throws e itself again, unwrapped, so that a caller can catch it by its own type.
        /// </summary>
        public static void ReThrowException(object source, string method, Exception e)
        {
            ReThrowException(source, method, e, null);
        }

        public static void ReThrowException(object source, string method, Exception e, string info)
        {
            ExceptionDispatchInfo.Capture(e).Throw();
        }

        /// <summary>
        /// Writes the exception to standard error and returns.
        /// </summary>
        public static void HandleException(object source, string method, Exception e)
        {
            Console.Error.WriteLine(Describe(source, method, e, null));
        }

        public static void TraceHandledSystemExceptions(object source, string method, Exception e, string info)
        {
            Console.Error.WriteLine(Describe(source, method, e, info));
        }

        public static void TraceUnhandledSystemExceptions(object source, string method, Exception e, string info)
        {
            Console.Error.WriteLine(Describe(source, method, e, info));
        }

        private static string Describe(object source, string method, Exception e, string info)
        {
            string text = String.Format("{0}.{1}: {2}", source, method, e.Message);
            return (info == null) ? text : String.Format("{0} ({1})", text, info);
        }
    }
}
