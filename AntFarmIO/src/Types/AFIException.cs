/*
 * Gives import errors a severity code next to the message and prints them to the Rhino command
 * line through Display. The code is either set directly or converted from an API exception's code
 * by a switch that maps each API code to the AFI code of the same name.
 */
using AntFarm.API;
using Rhino;
using System;

namespace AntFarmIO.Types
{
    [Serializable()]
    internal class AFIException : Exception
    {
        /// <summary>
        /// Only the constructors set this; Display uses it to choose the output format.
        /// </summary>
        public AFIExceptionType Code { get; private set; }

        public AFIException() : base()
        {
            Code = AFIExceptionType.None;
        }

        /// <summary>
        /// Takes over ex's message, inner exception and source, and translates its code.
        /// </summary>
        internal AFIException(APIException ex) : base(ex.Message, ex.InnerException)
        {
            Code = ConvertAPIExceptionCodeToAFImportExceptionCode(ex.Code);
            Source = ex.Source;
        }

        /// <summary>
        /// Any other exception is classed as Failed, so Display prints it together with its source.
        /// </summary>
        internal AFIException(Exception ex) : base(ex.Message, ex.InnerException)
        {
            Code = AFIExceptionType.Failed;
            Source = ex.Source;
        }

        public AFIException(AFIExceptionType code) : base()
        {
            Code = code;
        }

        public AFIException(string Message) : base(Message)
        {
            Code = AFIExceptionType.None;
        }

        public AFIException(AFIExceptionType code, string message) : base(message)
        {
            Code = code;
        }

        public AFIException(AFIExceptionType code, string message, Exception inner) : base(message, inner)
        {
            Code = code;
        }

        /// <summary>
        /// Codes without a case fall back to None, which Display prints under the generic Exception
        /// prefix.
        /// </summary>
        internal static AFIExceptionType ConvertAPIExceptionCodeToAFImportExceptionCode(APIExceptionCode code)
        {
            switch (code)
            {
                case APIExceptionCode.Canceled:
                    return AFIExceptionType.Canceled;
                case APIExceptionCode.Failed:
                    return AFIExceptionType.Failed;
                case APIExceptionCode.None:
                    return AFIExceptionType.None;
                case APIExceptionCode.Exclamation:
                    return AFIExceptionType.Exclamation;
                case APIExceptionCode.Information:
                    return AFIExceptionType.Information;
                case APIExceptionCode.Success:
                    return AFIExceptionType.Success;
                case APIExceptionCode.Warning:
                    return AFIExceptionType.Warning;
                default:
                    return AFIExceptionType.None;
            }
        }

        /// <summary>
        /// Canceled, Information, Exclamation and Success print the bare message, and Warning adds
        /// a prefix. Failed adds its prefix and appends Source. None and any unlisted value go to
        /// the default branch, which also appends Source.
        /// </summary>
        internal void Display()
        {
            switch (this.Code)
            {
                case AFIExceptionType.Canceled:
                case AFIExceptionType.Information:
                case AFIExceptionType.Exclamation:
                case AFIExceptionType.Success:
                    RhinoApp.WriteLine(this.Message);
                    break;
                case AFIExceptionType.Warning:
                    RhinoApp.WriteLine("Warning: " + this.Message);
                    break;
                case AFIExceptionType.Failed:
                    RhinoApp.WriteLine("Failed: " + this.Message + " | source: " + this.Source);
                    break;
                default:
                    RhinoApp.WriteLine("Exception: " + this.Message + " | source: " + this.Source);
                    break;
            }
        }

        /// <summary>
        /// Used for exceptions that are not AFIException; it prints message and source with no
        /// code-based formatting.
        /// </summary>
        internal static void DisplaySystemException(Exception ex)
        {
            RhinoApp.WriteLine("Exception '" + ex.Message + "' | source '" + ex.Source + "'");
        }
    }
}
