/*
 * Drives the player character every frame. Input comes from the PlayerController joysticks when
 * ctrl is set, and from the Input axes otherwise. Movement applies it through the
 * CharacterController, and Animations picks the clip, the footstep sounds and the speed. Busy,
 * Jumping, Hitting and IsDead gate that path; timers clear Hitting and Jumping, and the skill
 * scripts set Busy and LookAt from outside. Triggers set ctrl.enemy and start crystal captures,
 * and when ctrl.hp reaches zero the Dead coroutine ends the game through GameOver.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class PlayerMove : MonoBehaviour
{
    public bool IsDead, Busy, Jumping, LookAt, Hitting;
    /// <summary>
    /// Both timers count up in Update; Hit or BackHit sets HitTime for each attack.
    /// </summary>
    float JumpingTimer, HitTime;
    public GameObject ModelMat;
    public float jumpSpeed = 8.0f;
    public float gravity = 22;
    public float rotateSpeed = 6f;
    public float rotateCameraSpeed = 50f;
    private Vector3 moveDirection = Vector3.zero;
    public float speed;
    public float Vertical, Horizontal, HittingTimer;
    public string Weapon = string.Empty;
    public Vector3 posforEnemy;
    private Vector3 mouseOrigin;
    private bool isRotating;
    public PlayerController ctrl;
    public Sounds sounds;
    public CharacterController controller;
    public Animator anim;
    void Start()
    {
        controller = GetComponent<CharacterController>();
        anim = GetComponent<Animator>();
        // Only the substrings "Sword" and "Scythe" are recognized; any other saved weapon leaves
        // Weapon empty, and clips are then played under names such as "Idle ".
        if (PlayerPrefs.GetString("Weapon").Contains("Sword"))
        {
            Weapon = "Sword";
        }else  if (PlayerPrefs.GetString("Weapon").Contains("Scythe"))
        {
            Weapon = "Scythe";
        }
        // The search stops at the first transform named "ModelMat".
        Transform[] children = GetComponentsInChildren<Transform>();
        foreach (Transform Child in children)
        {
            if (Child.gameObject.name == "ModelMat")
            {
                ModelMat = Child.gameObject;
                break;
            }
        }
    }
    void Update()
    {
        // Always 2.5 units toward negative world Z from the player, whichever way the player
        // faces.
        posforEnemy = new Vector3(transform.position.x, transform.position.y, transform.position.z - 2.5f);
        if (!IsDead && !Busy && !Jumping && !Hitting)
        {
            // Vertical still holds last frame's input here, because it is refreshed further down.
            // Drag-to-turn works only while standing, and any forward or back input cancels a
            // drag.
            if (Vertical == 0)
            {
                if (Input.GetMouseButtonDown(0))
                {
                    mouseOrigin = Input.mousePosition;
                    isRotating = true;
                }
                if (!Input.GetMouseButton(0)) isRotating = false;
                if (isRotating)
                {
                    // The drag offset is in viewport units, so holding the pointer half a screen
                    // to the right of the press gives x = 0.5 and turns 25 degrees each frame at
                    // the default rotateCameraSpeed of 50.
                    Vector3 pos = Camera.main.ScreenToViewportPoint(Input.mousePosition - mouseOrigin);
                    transform.RotateAround(transform.position, Vector3.up, pos.x * rotateCameraSpeed);
                }
            }else
            isRotating = false;
            if (ctrl != null)
            {
                Vertical = ctrl.joystick.Vertical;
                Horizontal = ctrl.joystick.Horizontal;          
            }
            else
            {
                Vertical = Input.GetAxis("Vertical");
                Horizontal = Input.GetAxis("Horizontal");
            }
            Movement();
            Animations();
        }
        if (Hitting)
        {
            // Busy stays forced on for the whole attack and is released together with Hitting once
            // HittingTimer reaches HitTime: 0.7 s for Hit and 1 s for BackHit.
            Busy = true;
            HittingTimer += Time.deltaTime;
            if (HittingTimer >= HitTime)
            {
                HittingTimer = 0;
                Busy = false;
                Hitting = false;
            }
        }
        if (LookAt)
        {
            if (ctrl.enemy != null && !IsDead)
            {
                // The target uses the player's own height, so LookAt turns the player only around
                // the vertical axis.
                Vector3 pos = new Vector3(ctrl.enemy.transform.position.x, transform.position.y, ctrl.enemy.transform.position.z);
                transform.LookAt(pos);
            }
        }
        if (Jumping)
        {
            JumpingTimer += Time.deltaTime;
            // A jump locks input for exactly one second, whenever the controller actually lands.
            if (JumpingTimer >= 1)
            {
                JumpingTimer = 0;
                Jumping = false;
            }
            // Footstep loops are muted on each jump frame, because Animations, which would
            // otherwise manage them, is skipped.
            sounds.Walk.gameObject.SetActive(false);
            sounds.Run.gameObject.SetActive(false);
        }
        // IsDead is set before the coroutine starts, so death is handled once; hp is clamped to 0.
        if (!IsDead && ctrl.hp <= 0)
        {
            IsDead = true;
            ctrl.hp = 0;
            StartCoroutine("Dead");
        }
    }

    private void Movement()
    {
        if (controller.isGrounded)
        {
            // Direction is rebuilt only on the ground, so in the air the last horizontal velocity
            // carries on. Speed comes from the previous frame's Animations, which runs after
            // Movement.
            moveDirection = new Vector3(0, 0, Vertical);
            moveDirection = transform.TransformDirection(moveDirection);
            moveDirection *= speed;
            if (Input.GetKey(KeyCode.Space))
            {
                Jump();
            }
        }
        // Gravity builds up in moveDirection.y over airborne frames; on the ground, y is reset to
        // 0 each frame when the vector is rebuilt.
        moveDirection.y -= gravity * Time.deltaTime;
        controller.Move(moveDirection * Time.deltaTime);
        transform.Rotate(0, Horizontal * rotateSpeed, 0);
        // Turning from the move joystick and from the camera joystick add up, each scaled to
        // rotateSpeed degrees per frame.
        transform.Rotate(0, ctrl.cameraJoystick.Horizontal * rotateSpeed, 0);
    }
    public void Jump()
    {
        if (controller.isGrounded && !Busy && !IsDead )
        {
            // Sets the upward speed and makes one Move right away; Movement then keeps subtracting
            // gravity from moveDirection.y on later frames.
            moveDirection.y = jumpSpeed;
            moveDirection.y -= gravity * Time.deltaTime;
            controller.Move(moveDirection * Time.deltaTime);
            // A standing jump plays the weapon-specific clip, and any forward or back input plays
            // "Jump Move".
            if (Vertical == 0)
            {
                anim.Play("Jump " + Weapon);
            }
            else if (Vertical != 0)
            {
                anim.Play("Jump Move");
            }
            sounds.Jump.Play();
            Jumping = true;
        }
    }
    void Animations()
    {
        // Turning with Vertical at 0 and Horizontal not 0 matches no branch, so the last clip,
        // sounds and speed stay in effect.
        if (controller.isGrounded)
        {
            // Forward runs from 0.8 up; any backward push walks back, as there is no back run.
            if (Vertical == 0 && Horizontal == 0)
            {
                anim.Play("Idle " + Weapon);
                sounds.Walk.gameObject.SetActive(false);
                sounds.Run.gameObject.SetActive(false);
                // Zero speed keeps a grounded idle player from drifting in Movement.
                speed = 0;
            }
            else if (Vertical > 0 && Vertical < 0.8f)
            {
                anim.Play("Walk Forward " + Weapon);
                sounds.Walk.gameObject.SetActive(true);
                sounds.Run.gameObject.SetActive(false);
                speed = 6f;
            }
            else if (Vertical >= 0.8f)
            {
                anim.Play("Run Forward " + Weapon);
                sounds.Run.gameObject.SetActive(true);
                sounds.Walk.gameObject.SetActive(false);
                speed = 10f;
            }
            else if (Vertical < 0)
            {
                anim.Play("Walk Back " + Weapon);
                sounds.Walk.gameObject.SetActive(true);
                sounds.Run.gameObject.SetActive(false);
                speed = 6f;
            }
        }
    }
    public void Hit()
    {
        // Attacks are ignored while Busy is set, so a hit cannot interrupt a skill or another hit.
        if (!Busy && !IsDead && !Hitting)
        {
            HitTime = 0.7f;
            Hitting = true;
            sounds.Hit.Play();
            anim.Play("Hit");
        }
    }
    public void BackHit()
    {
        if (!Busy && !IsDead && !Hitting)
        {
            HitTime = 1f;
            Hitting = true;
            sounds.BackHit.Play();
            anim.Play("BackHit");
        }
    }
    IEnumerator Dead()
    {
        // Children named "RightWeapon" or "LeftWeapon" are destroyed before the death clip plays.
        Transform[] allChildren = GetComponentsInChildren<Transform>();
        {
            foreach (Transform child in allChildren)
            {
                if (child.gameObject.name == "RightWeapon" || child.gameObject.name == "LeftWeapon")
                {
                    Destroy(child.gameObject);
                }
            }
        }
        sounds.Dead.Play();
        anim.Play("Dead");
        yield return new WaitForSeconds(2f);
        sounds.Dissolve.Play();
        yield return new WaitForSeconds(2.5f);
        // "Lose" is written only if nothing has set State yet, so a result set earlier is kept.
        if (ctrl.GetComponent<GameOver>().State == string.Empty)
            ctrl.GetComponent<GameOver>().State = "Lose";
        ctrl.GetComponent<GameOver>().gameOver();
    }
    private void OnTriggerStay(Collider other)
    {
        // Only the first live enemy in range becomes the target; another one is taken only after
        // ctrl.enemy is cleared.
        if (other.tag == "Enemy")
            if (ctrl.enemy == null && !other.GetComponent<EnemyCollider>().enemy.IsDead)
                ctrl.enemy = other.GetComponent<EnemyCollider>().enemy;
        // IsDone is set before the capture starts, so the later trigger frames that keep firing
        // while the player stays inside do not start it again.
        if (PlayerPrefs.GetString("Mode") == "SearchCrystals" && other.tag == "Crystal" && !other.GetComponent<Crystal>().IsDone)
        {
            other.GetComponent<Crystal>().IsDone = true;
            other.GetComponent<Crystal>().StartCoroutine("StartCapture");
        }
        if (other.tag == "Res") 
        {
        // Touching a "Res" trigger puts the player back at its parent's origin.
        gameObject.transform.localPosition = Vector3.zero;
        }

    }
    private void OnTriggerExit(Collider other)
    {
        if(other.tag == "Enemy")
            if (ctrl.enemy == other.GetComponent<EnemyCollider>().enemy && !other.GetComponent<EnemyCollider>().enemy.IsDead)
            ctrl.enemy = null;
    }
}
