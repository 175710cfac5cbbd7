using System.Collections;
using UnityEngine;

/// <summary>
/// A monster: walks to the spot behind the hero, attacks at an interval, reacts to hits and dies
/// once, counting the kill for the level and for the achievements.
/// </summary>
public class Enemy : MonoBehaviour
{
    public int HP = 5000;
    public bool IsDead, Busy;
    public float Speed = 3f, AttackDistance = 0.5f, AttackInterval = 2f, HitTime = 0.5f;
    public int Damage = 100;
    float attackTimer;
    PlayerMove playerMove;
    Animator anim;
    void Start()
    {
        anim = GetComponent<Animator>();
        playerMove = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerMove>();
    }
    void Update()
    {
        if (IsDead)
        {
            return;
        }
        PlayerController ctrl = playerMove.ctrl;
        if (HP <= 0)
        {
            IsDead = true;
            ctrl.Kills++;
            PlayerPrefs.SetInt("Kills", PlayerPrefs.GetInt("Kills") + 1);
            StartCoroutine("Dead");
            return;
        }
        // A monster stands still while it reels, once the hero is dead and once the level is over.
        if (Busy || playerMove.IsDead || ctrl.sceneController.IsEnd)
        {
            return;
        }
        Vector3 target = playerMove.posforEnemy;
        if (Vector3.Distance(transform.position, target) > AttackDistance)
        {
            transform.LookAt(new Vector3(target.x, transform.position.y, target.z));
            transform.position = Vector3.MoveTowards(transform.position, target, Speed * Time.deltaTime);
            anim.Play("Run");
            attackTimer = 0;
            return;
        }
        Vector3 hero = playerMove.transform.position;
        transform.LookAt(new Vector3(hero.x, transform.position.y, hero.z));
        attackTimer += Time.deltaTime;
        if (attackTimer >= AttackInterval)
        {
            attackTimer = 0;
            anim.Play("Attack");
            ctrl.hp -= Damage;
            // Behind the hero means on the other side of the way it faces.
            if (Vector3.Dot(playerMove.transform.forward, transform.position - hero) < 0)
            {
                playerMove.BackHit();
            }
            else
            {
                playerMove.Hit();
            }
        }
    }
    public void Hit()
    {
        StartCoroutine("HitReaction");
    }
    IEnumerator HitReaction()
    {
        Busy = true;
        anim.Play("Hit");
        yield return new WaitForSeconds(HitTime);
        Busy = false;
    }
    IEnumerator Dead()
    {
        anim.Play("Dead");
        yield return new WaitForSeconds(2f);
        Destroy(gameObject);
    }
}
