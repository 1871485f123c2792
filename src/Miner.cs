/*
 * A bot that uses three units of energy and keeps looking for the nearest Mine. Start schedules
 * Mine every five seconds, and each call starts a MineAction coroutine. Once a second that
 * coroutine picks the closest Mine and either walks to it or flags it as being mined. It stops
 * when no mines remain or the closest one is used up.
 */
using UnityEngine;
using System.Collections;

public class Miner : Bot {

    #region Unity main

    protected override void Awake(){
        base.Awake();
        currentType = BotType.MINER;
        energyUsage = 3;
    }

    protected override void Start(){
        base.Start();
        oilUsage = 2.5f;

        price = 2;
        // The first call comes after five seconds and then every five after that. Each call starts
        // another MineAction, even if earlier ones are still looping.
        InvokeRepeating("Mine", 5, 5);
    }

    protected override void Update(){
        base.Update();
    }
    #endregion

    /// <summary>
    /// Mine finding action.
    /// </summary>
    public void Mine() {
        StartCoroutine("MineAction");
    }

    /// <summary>
    /// Stop mining.
    /// </summary>
    public void StopMine() {
        StopCoroutine("MineAction");
    }

    /// <summary>
    /// Mining coroutine.
    /// </summary>
    /// <returns>After time.</returns>
    public IEnumerator MineAction() {
        while(true) {
            Mine[] mines = FindObjectsOfType(typeof(Mine)) as Mine[];
            if (mines == null || mines.Length == 0) {
                yield break;
            }
            Mine closest = mines[0];

            foreach (Mine mine in mines) {
                // Strict less-than keeps the earlier mine when two are the same distance away.
                if (Vector3.Distance(transform.position, mine.transform.position) < Vector3.Distance(transform.position, closest.transform.position))
                    closest = mine;
            }

            // Within five units the bot stops following and marks the mine as mined. Farther away
            // it paths toward the mine and clears the flag.
            if (Vector3.Distance(transform.position, closest.transform.position) < 5) {
                StopFollow();
                closest.isMining = true;
            }

            else {
                unitAi.GoTo(closest.transform.position);
                closest.isMining = false;
            }

            if (closest.size <= 0) {
                yield break;
            }

            yield return new WaitForSeconds(1);
        }
    }
}
