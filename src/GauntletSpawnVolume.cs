/*
 * Fills a box-shaped volume with a stream of GauntletEnemy instances that cross it along its local
 * x axis. BeginSpawn scatters an initial batch inside the box and turns on periodic spawning.
 * Update then spawns one enemy on a side face every secondsPerSpawn seconds until EndSpawn. If the
 * root has no GauntletMission, the volume begins on its own in Start; otherwise the mission calls
 * BeginSpawn and EndSpawn.
 */
using System;
using UnityEngine;

[Serializable]
[AddComponentMenu("Level Tools/Missions/Gauntlet/Gauntlet Spawn Volume")]
public class GauntletSpawnVolume : MonoBehaviour
{
    public GauntletSpawnSide spawnSide = GauntletSpawnSide.Both;

    public float spawnRate = 1f;

    public float enemyVelocity = 20f;

    public float randomAngle = 15f;

    public float randomForce = 40f;

    public float randomScale = 0f;

    public GauntletEnemy enemyPrefab;

    private bool spawnActive = false;

    private Transform transformC;

    private float spawnTimer = 0;

    private float secondsPerSpawn;

    private GauntletMission gauntletMission;

    public void Start()
    {
        transformC = transform;
        // Example: a spawnRate of 2 gives one enemy every 0.5 seconds.
        secondsPerSpawn = 1 / spawnRate;
        gauntletMission = (GauntletMission)transformC.root.GetComponent(typeof(GauntletMission));
        renderer.enabled = false;
        if (!gauntletMission)
            BeginSpawn();
    }

    public void Update()
    {
        if (!spawnActive)
            return;
        if (!(spawnTimer < secondsPerSpawn))
        {
            Vector3 spawnPos = default(Vector3);
            int side;
            if (spawnSide == GauntletSpawnSide.Both)
                side = UnityEngine.Random.Range(0, 2) == 0 ? 1 : -1;
            else
                side = -1;
            // A side of 1 picks the +x face and -1 the -x face. Any spawnSide other than Both
            // always uses the -x face. The half-extent offset is rotated by TransformDirection and
            // then added to the position.
            spawnPos.x = side * transformC.localScale.x * 0.5f;
            spawnPos.y = UnityEngine.Random.Range(-1f, 1f) * transformC.localScale.y * 0.5f;
            spawnPos.z = UnityEngine.Random.Range(-1f, 1f) * transformC.localScale.z * 0.5f;
            spawnPos = transformC.TransformDirection(spawnPos) + transformC.position;
            Vector3 spawnForward = -side * transformC.right;
            // Points the enemy's up axis along spawnForward, toward the opposite face, then tilts
            // it by up to randomAngle degrees about its local z axis. SpawnEnemy moves the enemy
            // along that up axis.
            Quaternion spawnRot = Quaternion.LookRotation(spawnForward, -transformC.up) * Quaternion.FromToRotation(Vector3.up, Vector3.forward) * Quaternion.Euler(0, 0, UnityEngine.Random.Range(-randomAngle, randomAngle));
            SpawnEnemy(spawnPos, spawnRot);
            spawnTimer = 0;
        }
        spawnTimer += Time.deltaTime;
    }

    public void SpawnEnemy(Vector3 pos, Quaternion rot)
    {
        GauntletEnemy enemy = (GauntletEnemy)UnityEngine.Object.Instantiate(enemyPrefab, pos, rot);
        // The lower bound is clamped so shrinking never exceeds the enemy's current x scale.
        enemy.transformC.localScale = enemy.transformC.localScale + UnityEngine.Random.Range(Mathf.Clamp(-randomScale, -enemy.transformC.localScale.x, 0), randomScale) * Vector3.one;
        enemy.velocity = enemy.transformC.up * enemyVelocity;
        // Example: a volume 40 wide crossed at 20 units per second gives a lifeSpan of 2 seconds.
        enemy.lifeSpan = transformC.localScale.x / enemyVelocity;
    }

    public void BeginSpawn()
    {
        // Relies on transformC being set in Start. Example: a spawnRate of 2, a width of 40 and an
        // enemyVelocity of 20 give 2 * 2 * 0.5 = 2 enemies placed at once.
        int count = (int)(spawnRate * (transformC.localScale.x / enemyVelocity) * 0.5f);
        for (int i = 0; i < count; i++)
        {
            int side;
            if (spawnSide == GauntletSpawnSide.Both)
                side = UnityEngine.Random.Range(0, 2) == 0 ? 1 : -1;
            else
                side = -1;
            Vector3 spawnPos = transformC.TransformPoint(new Vector3(UnityEngine.Random.Range(-0.5f, 0.5f), UnityEngine.Random.Range(-0.5f, 0.5f), UnityEngine.Random.Range(-0.5f, 0.5f)));
            Quaternion spawnRot = Quaternion.LookRotation(-side * transformC.right, -transformC.up) * Quaternion.FromToRotation(Vector3.up, Vector3.forward) * Quaternion.Euler(0, 0, UnityEngine.Random.Range(-randomAngle, randomAngle));
            SpawnEnemy(spawnPos, spawnRot);
        }
        spawnActive = true;
    }

    public void EndSpawn()
    {
        spawnActive = false;
    }

}
