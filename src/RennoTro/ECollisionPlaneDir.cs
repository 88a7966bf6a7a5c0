namespace RennoTro
{
    /// <summary>
    /// Orientation of a collision plane: the plane the name spans, its normal along the remaining
    /// axis; the N variants face the negative way.
    /// </summary>
    public enum ECollisionPlaneDir
    {
        ECollisionPlaneDir_XZ,
        ECollisionPlaneDir_XY,
        ECollisionPlaneDir_YZ,
        ECollisionPlaneDir_NXZ,
        ECollisionPlaneDir_NXY,
        ECollisionPlaneDir_NYZ,
    }
}
