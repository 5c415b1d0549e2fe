/*
 * Holds the surface color value indices exchanged with BuildingSurfaceColors on save and load.
 */
using System.Collections.Generic;

public class ProjectData_BuildingSurfaceColors {
    public List<int> colorValueIndices;
}
