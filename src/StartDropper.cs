/*
 * Drops pooled falling objects from the top of an arena spanning from this object to RightLimit.
 * Start creates itemsInPool inactive copies of the prefab and stops spawning once the level
 * reports the goal reached. Each Update compares WorldTime with the next spawn time. Spawn
 * schedules the following spawn and gives the first inactive pool item its start position and the
 * arena bottom.
 */
using UnityEngine;
using Bounce;
using Transformation;

public class StartDropper : MonoBehaviour {
    public Transform RightLimit;
    public float arenaHeight;
    public GameObject startPrefab;
    public int itemsInPool;
    RainingStarMovement[] pool;
    public float spawnPlacementFrequency;
    public float startSpawnInterval, finalSpawnInterval;
    public float spawningFrequencyEasingLenght;
    public AnimationCurve spawningFrequencyEasing;
    float startTime, nextSpawnTime;
    float leftX, rightX, startY, bottomY;

    void Start() {
        leftX = transform.position.x;
        rightX = RightLimit.position.x;
        startY = transform.position.y;
        bottomY = transform.position.y - arenaHeight;
        startTime = WorldTime.TimeSinceStart;
        nextSpawnTime = startTime + startSpawnInterval;

        pool = new RainingStarMovement[itemsInPool];
        for (int i = 0; i < itemsInPool; i++) {
            GameObject temp = Instantiate(startPrefab);
            temp.SetActive(false);
            pool[i] = temp.GetComponent<RainingStarMovement>();
        }
        Level.CurrentLevel.PlayerReachedGoalEvent += SelfDestruct;
    }

    void SelfDestruct() {
        enabled = false;
    }

    void Spawn() {
        // The interval eases from startSpawnInterval to finalSpawnInterval over
        // spawningFrequencyEasingLenght seconds. Mathf.Lerp clamps the curve value to 0..1.
        nextSpawnTime += Mathf.Lerp(startSpawnInterval, finalSpawnInterval, spawningFrequencyEasing.Evaluate((WorldTime.TimeSinceStart - startTime) / spawningFrequencyEasingLenght));

        for (int i = 0; i < pool.Length; i++) {
            // If every item is active, nothing spawns, but the next spawn time has already
            // advanced.
            if (!pool[i].gameObject.activeInHierarchy) {
                Vector3 startPosition;
                startPosition.y = startY;
                // PingPong sweeps x from leftX to rightX and back. At frequency 0.5, reaching the
                // right edge takes 2 seconds.
                startPosition.x = leftX + Mathf.Abs(leftX - rightX) * Mathf.PingPong(WorldTime.TimeSinceStart * spawnPlacementFrequency, 1);
                startPosition.z = transform.position.z; //should idealy be a fixed value, but it's fine
                pool[i].Initialize(bottomY, startPosition);
                break;
            }
        }
    }

    void Update() {
        if (WorldTime.TimeSinceStart >= nextSpawnTime) {
            Spawn();
        }
    }
}
