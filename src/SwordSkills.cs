/*
 * Runs the four sword skills requested through the PlayerController flags s0 to s3. Update
 * consumes a set flag, starts its coroutine and calls Attack, which locks the player with Busy,
 * turns it toward the current enemy and enables bloom at Quality 1. Each coroutine spawns its
 * effect from "Skills/Sword/" under the player, plays the clip, waits and calls End to release the
 * lock. No sword skill here deals damage; the waits only time the lock.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SwordSkills : MonoBehaviour
{
    PlayerController ctrl;
    void Start()
    {
        ctrl = GetComponent<PlayerController>();
    }
    void Update()
    {
        // Each flag is cleared before its skill starts, so a request runs once, and several flags
        // set in one frame all start at once.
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
        // Bloom is switched only at Quality 1, because CameraBloom fixes it at the other two
        // levels every frame.
        if (PlayerPrefs.GetInt("Quality") == 1)
        {
            ctrl.cameraBloom.bloom.enabled = true;
        }
        ctrl.playerMove.Busy = true;
        // LookAt is turned on only if a target exists as the skill begins.
        if (ctrl.enemy != null)
        {
            ctrl.playerMove.LookAt = true;
        }
    }
    void End()
    {
        if (PlayerPrefs.GetInt("Quality") == 1)
        {
            ctrl.cameraBloom.bloom.enabled = false;
        }
        // End clears Busy and LookAt regardless of any other skill still running.
        ctrl.playerMove.Busy = false;
        ctrl.playerMove.LookAt = false;
    }

    IEnumerator S0()
    {
        GameObject effectPrefabe = Resources.Load<GameObject>("Skills/Sword/S0");
        GameObject effectObj = Instantiate(effectPrefabe, effectPrefabe.transform.position, effectPrefabe.transform.rotation);
        // With worldPositionStays false, the prefab's own transform becomes an offset from the
        // player, so the effect follows the player.
        effectObj.transform.SetParent(ctrl.playerMove.transform, false);
        ctrl.playerMove.anim.Play("Sword S0");
        // The player stays locked for 2.8 s in S0, 2.8 s in S1, 1.8 s in S2 and 2 s in S3 before
        // End runs.
        yield return new WaitForSeconds(2.8f);
        End();
    }
    IEnumerator S1()
    {
        GameObject effectPrefabe = Resources.Load<GameObject>("Skills/Sword/S1");
        GameObject effectObj = Instantiate(effectPrefabe, effectPrefabe.transform.position, effectPrefabe.transform.rotation);
        effectObj.transform.SetParent(ctrl.playerMove.transform, false);
        ctrl.playerMove.anim.Play("Sword S1");
        yield return new WaitForSeconds(2.8f);
        End();

    }
    IEnumerator S2()
    {
        GameObject effectPrefabe = Resources.Load<GameObject>("Skills/Sword/S2");
        GameObject effectObj = Instantiate(effectPrefabe, effectPrefabe.transform.position, effectPrefabe.transform.rotation);
        effectObj.transform.SetParent(ctrl.playerMove.transform, false);
        ctrl.playerMove.anim.Play("Sword S2");
        yield return new WaitForSeconds(1.8f);
        End();

    }
    IEnumerator S3()
    {
        GameObject effectPrefabe = Resources.Load<GameObject>("Skills/Sword/S3");
        GameObject effectObj = Instantiate(effectPrefabe, effectPrefabe.transform.position, effectPrefabe.transform.rotation);
        effectObj.transform.SetParent(ctrl.playerMove.transform, false);
        ctrl.playerMove.anim.Play("Sword S3");
        yield return new WaitForSeconds(2f);
        End();
    }
}
