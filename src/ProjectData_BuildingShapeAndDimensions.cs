/// <summary>
/// Holds the building's shape and dimension parameters together with the selected slope index.
/// </summary>
public class ProjectData_BuildingShapeAndDimensions {
    public BuildingShapeAndDimensions.ShapeAndDimensionsParameters shapeAndDimensions = new BuildingShapeAndDimensions.ShapeAndDimensionsParameters();
    public int slopeIndex;
}
