/*
 * Destroys its GameObject at start unless the platform field is set to Desktop.
 */
using UnityEngine;

public class PlatformDependentText : MonoBehaviour {
    public PlatformType platform;
    private void Start() {
        if (platform != PlatformType.Desktop) {
            Destroy(gameObject);
        }
    }
}
