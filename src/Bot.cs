using UnityEngine;
using Pathfinding;

[RequireComponent(typeof(UnitAI))]
[RequireComponent(typeof(CharacterController))]
public class Bot : Unit {
    protected UnitAI unitAi;
    public BotType preferredType;
    public BotType currentType;
    public float currentSpeed;
    protected float minSpeed;
    protected float maxSpeed;
    protected float energyUsage;
    protected float oilUsage;
    protected float price;
    public float emotionLevel;
    public ClickMenu menu;
    public Bot FollowingTarget;
    public bool isClickable = true;

    /// <summary>
    /// Start following specified bot.
    /// </summary>
    /// <param name="bot">What bot to follow.</param>
    public void Follow(Bot bot) {
        FollowingTarget = bot;
        unitAi.Follow(bot.transform, 6);
    }

    /// <summary>
    /// Stop following.
    /// </summary>
    public void StopFollow() {
        FollowingTarget = null;
        unitAi.StopFollow();
    }

    /// <summary>
    /// Take damage points from health.
    /// </summary>
    /// <param name="damagePoints">Amount of healh to decrese.</param>
    public void Damage(float damagePoints) {
        health -= damagePoints;

        if (health <= 0)
            Death();
    }

    public void Birth() {
        TurnOn();
    }

    /// <summary>
    /// Death of bot.
    /// </summary>
    public void Death() {
        // Particles spawn at the bot's position. Destroy then also triggers OnDestroy, which runs
        // TurnOff.
        Instantiate(Resources.Load("Prefabs/Props/DeathParticles"), transform.position, Quaternion.identity);
        Destroy(gameObject);
    }

    /// <summary>
    /// Turn off the bot.
    /// </summary>
    public void TurnOff() {
        // Energy is held while the bot is on. TurnOn subtracts energyUsage and this adds it back, so
        // a bot that is already off gives nothing.
        if (isOn)
            GameResources.Instance.energy += energyUsage;
        isOn = false;

        var anims = GetComponentsInChildren<Animator>();
        for (int i = 0; i < anims.Length; ++i)
            anims[i].enabled = false;
    }

    /// <summary>
    /// Turn on the bot.
    /// </summary>
    public void TurnOn() {
        if (!isOn)
            GameResources.Instance.energy -= energyUsage;
        isOn = true;
    }

    /// <summary>
    /// The rain is over: the shelters let their bots out.
    /// </summary>
    public void RainStopped() {
        foreach (var shelter in FindObjectsOfType<Shelter>())
            shelter.BotsExit();
    }

    /// <summary>
    /// Tell the bot to move to specified position.
    /// </summary>
    /// <param name="position">Position to move to.</param>
    public void MoveTo(Vector3 position) {
        unitAi.GoTo(position);
    }

    #region Unity main
    protected override void Awake() {
        // RequireComponent guarantees a UnitAI on this object, so this lookup finds one.
        unitAi = GetComponent<UnitAI>();
        base.Awake();

        unitType = UnitType.BOT;
    }

    protected override void Start()  {
        base.Start();
        Birth();
    }

    public void OnDestroy() {
        // Returns the energy reserved by TurnOn, so a destroyed bot that is on gives back its share.
        TurnOff();
    }

    protected override void Update() {
        base.Update();
        // Oil drains in proportion to frame time. With oilUsage 2.5 at 60 fps that is about 0.042
        // per frame, or 2.5 per second.
        GameResources.Instance.organics -= Time.deltaTime * oilUsage;
    }
    #endregion
}
