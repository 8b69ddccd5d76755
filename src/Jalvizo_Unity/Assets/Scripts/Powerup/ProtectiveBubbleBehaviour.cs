/*
 * Keeps a pooled protective bubble on Harry for a fixed time, then returns it to the "effects"
 * pool. Each Update runs the base bullet logic, starts the timer on the first frame, copies the
 * input controller into the inherited harryCtrlScript and moves the bubble to Harry's position at
 * z minus 10. destroyBullet resets the timer flag, so a reused instance times itself again.
 */
using UnityEngine;

public class ProtectiveBubbleBehaviour : BulletBehaviour
{
    public HarryController inputHarryCtrlScript;
    /// <summary>
    /// Lifetime in seconds from the first Update: with 8, a bubble first updated at time 3 is
    /// despawned on the first frame after time 11.
    /// </summary>
    public float despawnAfter = 8f;

    private bool hasStarted;
    private float startTime;

    //=================================================================================================================
    public override void Update()
    {
        base.Update();

        // the timer starts with the first frame after it was spawned for Harry
        if (!hasStarted)
        {
            hasStarted = true;
            startTime = Time.time;
        }

        harryCtrlScript = inputHarryCtrlScript;

        // follow Harry
        transform.position = new Vector3(inputHarryCtrlScript.transform.position.x, inputHarryCtrlScript.transform.position.y, inputHarryCtrlScript.transform.position.z - 10f);

        if (Time.time > startTime + despawnAfter)
        {
            destroyBullet();
        }
    }

    //=================================================================================================================
    public override void destroyBullet()
    {
        hasStarted = false;
        // Harry's flag is cleared on every destroy, even when the bubble is already inactive.
        inputHarryCtrlScript.protectiveBubbleIsOn = false;

        // The pool deactivates what it despawns, so this check skips despawning a bubble that is
        // already inactive.
        if (transform.gameObject.activeSelf == true)
        {
            PathologicalGames.PoolManager.Pools["effects"].Despawn(transform);
        }
    }
}
