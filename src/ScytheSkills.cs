/*
 * Runs the four scythe skills requested through the PlayerController flags s0 to s3. Update
 * consumes each flag, starts the matching coroutine and calls Attack, which locks the player with
 * Busy, turns it toward the current enemy and turns bloom on at Quality 1. Each coroutine spawns
 * its effect prefab from Resources as a child of the player, plays the animation, waits out its
 * length and calls End to undo what Attack set. S2 also deals two rounds of random damage to the
 * current enemy during its wait.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ScytheSkills : MonoBehaviour
{
    PlayerController ctrl;
    void Start()
    {
        ctrl = GetComponent<PlayerController>();
    }
    void Update()
    {
        // Each flag is cleared before its skill starts, so a request runs once; flags set in the
        // same frame all start together.
        if (ctrl.s0)
        {
            ctrl.s0 = false;
            StartCoroutine("S0");
            Attack();
        }
        if (ctrl.s1)
        {
            ctrl.s1 = false;
            StartCoroutine("S1");
            Attack();
        }
        if (ctrl.s2)
        {
            ctrl.s2 = false;
            StartCoroutine("S2");
            Attack();
        }
        if (ctrl.s3)
        {
            ctrl.s3 = false;
            StartCoroutine("S3");
            Attack();
        }
    }

    void Attack()
    {
        // Only Quality 1 toggles bloom here, since CameraBloom holds it on at 2 and off at 0 every
        // frame.
        if (PlayerPrefs.GetInt("Quality") == 1)
        {
            ctrl.cameraBloom.bloom.enabled = true;
        }
        ctrl.playerMove.Busy = true;
        if (ctrl.enemy != null)
        {
            // LookAt is set only if a target exists when the skill starts, and PlayerMove keeps
            // facing ctrl.enemy until End.
            ctrl.playerMove.LookAt = true;
        }
    }
    void End()
    {
        if (PlayerPrefs.GetInt("Quality") == 1)
        {
            ctrl.cameraBloom.bloom.enabled = false;
        }
        // End clears Busy and LookAt whatever other skill coroutines are still running.
        ctrl.playerMove.Busy = false;
        ctrl.playerMove.LookAt = false;
    }

    IEnumerator S0()
    {
        GameObject effectPrefabe = Resources.Load<GameObject>("Skills/Scythe/S0");
        GameObject effectObj = Instantiate(effectPrefabe, effectPrefabe.transform.position, effectPrefabe.transform.rotation);
        // With worldPositionStays false, the prefab's stored position and rotation become offsets
        // from the player, so the effect moves with the player.
        effectObj.transform.SetParent(ctrl.playerMove.transform, false);
        ctrl.playerMove.anim.Play("Scythe S0");
        yield return new WaitForSeconds(2.75f);
        End();
    }
    IEnumerator S1()
    {
        GameObject effectPrefabe = Resources.Load<GameObject>("Skills/Scythe/S1");
        GameObject effectObj = Instantiate(effectPrefabe, effectPrefabe.transform.position, effectPrefabe.transform.rotation);
        effectObj.transform.SetParent(ctrl.playerMove.transform, false);
        ctrl.playerMove.anim.Play("Scythe S1");
        yield return new WaitForSeconds(1.6f);
        End();
    }
    IEnumerator S2()
    {
        GameObject effectPrefabe = Resources.Load<GameObject>("Skills/Scythe/S2");
        GameObject effectObj = Instantiate(effectPrefabe, effectPrefabe.transform.position, effectPrefabe.transform.rotation);
        effectObj.transform.SetParent(ctrl.playerMove.transform, false);
        ctrl.playerMove.anim.Play("Scythe S2");
        yield return new WaitForSeconds(0.5f);
        if (ctrl.enemy != null && !ctrl.enemy.IsDead)
        {
            // Integer Random.Range leaves out the top value, so each strike removes 2000 to 9999
            // HP.
            ctrl.enemy.HP -= Random.Range(2000, 10000);
            // The hit reaction plays only when the enemy is not busy; the damage applies either
            // way.
            if (!ctrl.enemy.Busy)
            {
                ctrl.enemy.Hit();

            }
        }
        // The second strike lands 2.3 s after the start, and End follows at 2.7 s.
        yield return new WaitForSeconds(1.8f);
        // The enemy is checked again, because it may have died or been cleared during the wait.
        if (ctrl.enemy != null && !ctrl.enemy.IsDead)
        {
            ctrl.enemy.HP -= Random.Range(2000, 10000);
            if (!ctrl.enemy.Busy)
            {
                ctrl.enemy.Hit();

            }
        }
        yield return new WaitForSeconds(0.4f);
        End();
    }
    IEnumerator S3()
    {
        GameObject effectPrefabe = Resources.Load<GameObject>("Skills/Scythe/S3");
        GameObject effectObj = Instantiate(effectPrefabe, effectPrefabe.transform.position, effectPrefabe.transform.rotation);
        effectObj.transform.SetParent(ctrl.playerMove.transform, false);
        ctrl.playerMove.anim.Play("Scythe S3");
        yield return new WaitForSeconds(1.3f);
        End();
    }
}
