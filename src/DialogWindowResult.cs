/// <summary>
/// Possible results from opening an instance of UIDialogWindow.
/// </summary>
public enum DialogWindowResult {
    /// <summary>
    /// CANCEL is 0, so an unset result reads as a cancel.
    /// </summary>
    CANCEL,
    YES,
    NO,
    OK
}
