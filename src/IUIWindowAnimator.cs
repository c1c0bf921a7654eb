using UnityEngine;
using System.Collections;

/// <summary>
/// This interface declares methods for animating a UIWindow object.
/// </summary>
public interface IUIWindowAnimator {
    // animate the given UIWindow
    IEnumerator AnimateMenu();
}
