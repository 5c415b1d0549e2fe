/*
 * Holds the accessory saves that Storage_Accessories copies to and from AccessoryLayer.
 */
using System.Collections.Generic;

public class ProjectData_Accessories {
    public List<AccessorySave> accessories = new List<AccessorySave>();
}
