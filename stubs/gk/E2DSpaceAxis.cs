// Replacement for the gk framework's E2DSpaceAxis, written from this project's callers.
public enum E2DSpaceAxis { X, Y }
