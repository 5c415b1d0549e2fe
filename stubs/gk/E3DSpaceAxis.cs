// Replacement for the gk framework's E3DSpaceAxis, written from this project's callers.
public enum E3DSpaceAxis { X, Y, Z }
