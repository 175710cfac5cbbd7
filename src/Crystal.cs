/*
 * Turns a crystal into a monster. StartCapture locks the player for one second with the capture
 * animation and sound. Capture then spawns the model loaded from "Models/Monesters/" plus
 * MonesterPath and destroys the crystal.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Crystal : MonoBehaviour
{
    public bool IsDone;
    PlayerMove playerMove;
    public string MonesterPath = "Angle/Angle";


    public void Capture()
    {
        GameObject monsterPrefabe = Resources.Load<GameObject>("Models/Monesters/" + MonesterPath);
        GameObject monsterObj = Instantiate(monsterPrefabe, monsterPrefabe.transform.position, monsterPrefabe.transform.rotation);
        // Parenting to the crystal first puts the monster 2 units above it in the crystal's space.
        // Assigning parent afterwards keeps that world position under the crystal's parent, so the
        // model outlives the crystal's Destroy.
        monsterObj.transform.SetParent(transform, false);
        monsterObj.transform.localPosition = new Vector3(0,2,0);
        monsterObj.transform.parent = transform.parent;
        monsterObj.transform.localScale = Vector3.one;       
        Destroy(this.gameObject);
        
    }
    public IEnumerator StartCapture()
    {
        playerMove = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerMove>();
        playerMove.Busy = true;
        playerMove.anim.Play("Capture");
        playerMove.sounds.Capture.Play();
        yield return new WaitForSeconds(1f);
        playerMove.Busy = false;
        Capture();
    }
}
