/// <summary>
/// This enumeration describes the properties of the gameplay camera
/// </summary>
public enum CameraType {
    /// <summary>
    /// GameCam is 0, the camera an unassigned field falls back to.
    /// </summary>
    GameCam,
    WorldCam,
    SyncCam
}
