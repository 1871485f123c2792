/*
 * Bot that looks for enemies every 5 s and fights one at a time. CheckForEnemies picks targets
 * within detectRange, and Attack replaces any running coroutine with AttackState. AttackState
 * walks toward the target, hits it once a second in range, and looks again when the target is
 * gone. The Front and Side children are swapped to show the walking or fighting view.
 */
using System;
using System.Collections;
using UnityEngine;
using Pathfinding;
using Random = UnityEngine.Random;

public class Warrior : Bot
{
    public float range;
    public bool isMoving;
    public float detectRange = 25.0f;
    public float damage = 10.0f;

    private Transform front;
    private Transform side;

    protected override void Awake()
    {
        base.Awake();
        currentType = BotType.WARRIOR;
        energyUsage = 4;
    }

    protected override void Start()
    {
        base.Start();
        // The first check runs at once, then every 5 s, also during a fight, so a check can switch
        // targets.
        InvokeRepeating("CheckForEnemies", 0, 5);
        front = transform.FindChild("Front");
        side = transform.FindChild("Side");
        oilUsage = 5;

        price = 4;
    }

    public void Update()
    {
        //KILL!!
        if (health <= 0)
            Death();
    }

    public void CheckForEnemies()
    {
        Collider[] enemies = Physics.OverlapSphere(transform.position, detectRange);
        foreach (Collider enemy in enemies)
        {
            // Skips non-bots and this warrior's own collider; each qualifying enemy calls Attack,
            // which stops the previous one, so the last one in the overlap array is the one
            // fought.
            if (enemy.gameObject.GetComponent<Bot>() != null && enemy != collider)
            {
                Bot bot = enemy.gameObject.GetComponent<Bot>();
                if (bot.player == player)
                    continue;
                Debug.Log(string.Concat(bot," : ", bot.health));
                if (bot.player != player && !Alliances.Truce(player, bot.player) && bot.health > 0)
                {
                    Debug.Log(string.Concat("Attacking: ", bot));
                    Attack(bot);
                }
            }
        }
    }

    public void Attack(Bot bot)
    {
        StopAllCoroutines();
        StartCoroutine(AttackState(bot));
    }

    private IEnumerator AttackState(Bot bot)
    {
        Debug.Log("Attacking state");
        // range has no default in this class; the loop re-paths toward the target every 0.3 s
        // until the distance is within it.
        while (bot != null && Vector3.Distance(transform.position, bot.transform.position) > range)
        {
            if (bot.health > 0)
            {
                MoveTo(bot.transform.position);
                SetFront(false);
                GetComponentInChildren<Animator>().SetBool("IsAttacking", false);
                SetFront(true);
            }
            yield return new WaitForSeconds(0.3f);
        }

        if (bot != null && Vector3.Distance(transform.position, bot.transform.position) <= range && bot.health > 0)
        {
            // Angle from +x to the target: a target at (3, 0, 1) from here is about 18 degrees
            // away, so the side view keeps its normal scale.
            float ang = Vector3.Angle(Vector3.right, bot.transform.position - transform.position);
            Debug.Log("Angle: " + ang);
            // The side view faces +x; a negative x scale mirrors it toward a target on the left.
            if (ang < 90)
                side.localScale = new Vector3(0.2f, 0.2f, 0.2f);
            else
                side.localScale = new Vector3(-0.2f, 0.2f, 0.2f);

            SetFront(false);
            GetComponentInChildren<Animator>().SetBool("IsAttacking", true);
            bot.Damage(damage);


            Debug.Log(string.Concat("Hit ", bot, " for 10 = ", bot.health));
            yield return new WaitForSeconds(1);
            // Each hit starts a fresh AttackState after a 1 s wait; at damage 10 a bot with 30
            // health takes three hits.
            StartCoroutine(AttackState(bot));
        }

        if (bot == null || bot.health < 0)
        {
            SetFront(true);
            CheckForEnemies();
        }
    }

    private void SetFront(bool showFront)
    {
        if (showFront)
        {
            front.gameObject.SetActive(true);
            side.gameObject.SetActive(false);
        }
        else
        {
            front.gameObject.SetActive(false);
            side.gameObject.SetActive(true);
        }
    }

}
