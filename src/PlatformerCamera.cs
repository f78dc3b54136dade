/*
 * ChangeCameraSettings swaps a PlatformerCamera's follow offset, and PlatformerCamera follows the
 * player with smoothing inside world limits and adds screen shake. Initialize must run before the
 * first LateUpdate. It sets the orthographic size, turns the two limit points into bounds for the
 * camera centre, creates the ScreenShaker, and subscribes to the level's player-death event to
 * restore the follow offset. It then snaps the camera to its clamped start. Each LateUpdate
 * smooth-damps toward the player plus offset, clamps, and adds offSet and then the shake offset.
 */
using UnityEngine;
using Bounce;

public class ChangeCameraSettings : MonoBehaviour {
    public PlatformerCamera platformCamera;
    public Vector3 newTargetPositionOffSet;
    public void Activate() {
        platformCamera.targetPositionOffSet = newTargetPositionOffSet;
    }
}

public class PlatformerCamera : MonoBehaviour {
    private Transform cameraTransform;
    public Transform worldTopLeftLimitPoint;
    public Transform worldBottomRightLimitPoint;
    public Transform playerTransform;

    private Camera _gameCamera;
    private float _originalOrtographicSize;

    private Vector2 worldTopLeftLimit;
    private Vector2 worldBottomRightLimit;

    public float SmoothDampTime;
    private Vector2 velocity;

    public Vector3 offSet;
    public Vector3 targetPositionOffSet;
    private Vector3 originalTargetPositionOffSet;

    private ScreenShaker screenShaker;
    private float _originalViewPortWorldHeight;
    private float _originalViewPortWorldWidth;

    public void Initialize(Transform transformToFollow) {
        playerTransform = transformToFollow;

        originalTargetPositionOffSet = targetPositionOffSet;

        cameraTransform = GetComponent<Transform> ();
        _gameCamera = GetComponentInChildren<Camera> ();

        // Keeps the visible width equal to a 16:9 view. At 16:9 the size is unchanged; at 4:3
        // (aspect 1.333) it grows by 1.778 / 1.333, about 1.33.
        _gameCamera.orthographicSize = Camera.main.orthographicSize * (16f / 9f / Camera.main.aspect);
        _originalOrtographicSize = _gameCamera.orthographicSize;
        float upY = Camera.main.ViewportToWorldPoint (new Vector3 (0, 1, 0)).y;
        float bottomY = Camera.main.ViewportToWorldPoint (new Vector3 (0, 0, 0)).y;
        _originalViewPortWorldHeight = upY - bottomY;
        float rightX = Camera.main.ViewportToWorldPoint (new Vector3 (1, 0, 0)).x;
        float leftX = Camera.main.ViewportToWorldPoint (new Vector3 (0, 0, 0)).x;
        _originalViewPortWorldWidth = rightX - leftX;

        // Limits move inward by half the view, so the camera centre stops where the view edge
        // meets each limit point.
        worldTopLeftLimit.x = worldTopLeftLimitPoint.position.x + _originalViewPortWorldWidth / 2;
        worldTopLeftLimit.y = worldTopLeftLimitPoint.position.y - _originalViewPortWorldHeight / 2;

        worldBottomRightLimit.x = worldBottomRightLimitPoint.position.x - _originalViewPortWorldWidth / 2;
        worldBottomRightLimit.y = worldBottomRightLimitPoint.position.y + _originalViewPortWorldHeight / 2;

        // If the area is narrower than the view, both limits collapse to their midpoint and the
        // camera stays fixed on that axis; taller-than-area views are handled the same way.
        if (worldTopLeftLimit.x > worldBottomRightLimit.x) {
            float horizontalMiddle = (worldBottomRightLimit.x + worldTopLeftLimit.x) / 2;
            worldTopLeftLimit.x = horizontalMiddle;
            worldBottomRightLimit.x = horizontalMiddle;
        }
        if (worldTopLeftLimit.y < worldBottomRightLimit.y) {
            float verticalMiddle = (worldBottomRightLimit.y + worldTopLeftLimit.y) / 2;
            worldTopLeftLimit.y = verticalMiddle;
            worldBottomRightLimit.y = verticalMiddle;
        }

        screenShaker = new ScreenShaker ();
        Level.CurrentLevel.PlayerDeathEvent += Reset;

        Vector3 cameraTargetPosition = playerTransform.position + targetPositionOffSet;
        // The y clamp runs from the bottom limit up to the top limit, because the top-left y is
        // the larger.
        cameraTargetPosition = new Vector2 (
            Mathf.Clamp (cameraTargetPosition.x, worldTopLeftLimit.x, worldBottomRightLimit.x), 
            Mathf.Clamp (cameraTargetPosition.y, worldBottomRightLimit.y, worldTopLeftLimit.y)
        );
        cameraTransform.transform.position = cameraTargetPosition + offSet;
    }
    private void Reset() {
        targetPositionOffSet = originalTargetPositionOffSet;
    }

    public void ShakeScreen(ScreenShakeInfo info) {
        screenShaker.Shake (info);
    }

    private void LateUpdate () {
        // Speed is capped at 100 units per second, and velocity carries the damping state between
        // frames.
        Vector2 targetPositionToFollow = Vector2.SmoothDamp (
            cameraTransform.position, 
            playerTransform.position + targetPositionOffSet, 
            ref velocity,
            SmoothDampTime,
            100f,
            Time.deltaTime);
        targetPositionToFollow = new Vector2 (
            Mathf.Clamp (targetPositionToFollow.x, worldTopLeftLimit.x, worldBottomRightLimit.x), 
            Mathf.Clamp (targetPositionToFollow.y, worldBottomRightLimit.y, worldTopLeftLimit.y)
        );
        cameraTransform.transform.position = (Vector3)targetPositionToFollow + offSet;

        // The shake is added after clamping, so it can push the view past the limits.
        cameraTransform.position += (Vector3)screenShaker.Update ();
    }

}
