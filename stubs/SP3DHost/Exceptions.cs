// A stand-in for the CAD host's API: the host's exceptions.
using System;

namespace Valnovex.SP3D.Common.Exceptions
{
    public class SymbolErrorException : Exception
    {
        public SymbolErrorException(string message, Exception inner) : base(message, inner) { }
    }

    public class SymbolWarningException : Exception
    {
        public SymbolWarningException(string message, Exception inner) : base(message, inner) { }
    }

    public class MathGeometryFactoryException : Exception
    {
        public MathGeometryFactoryException(int code, string message) : base(message) { HResult = code; }
        public MathGeometryFactoryException(int code, string message, Exception inner) : base(message, inner) { HResult = code; }
    }

    public class MathCannotCreateGeometryException : Exception
    {
        public MathCannotCreateGeometryException(int code, string message) : base(message) { HResult = code; }
        public MathCannotCreateGeometryException(int code, string message, Exception inner) : base(message, inner) { HResult = code; }
    }

    public class ProgIDNotFoundInSymbolMapException : Exception { }
}
