using UnityEngine;

public class Master : Bot {

    /// <summary>
    /// The Master in the scene.
    /// </summary>
    private static Master _instance;

    /// <summary>
    /// The Master in the scene.
    /// </summary>
    public static Master Instance {
        get {
            return _instance;
        }
    }

    #region Unity main
    protected override void Awake() {
        // Set before base.Awake so the static is already assigned while it runs. The last Master
        // to wake holds it.
        _instance = this;
        base.Awake();
        // This drains 0.5 oil per second while the master exists.
        oilUsage = 0.5f;
        currentType = BotType.MASTER;
    }

    protected override void Start() {
        base.Start();
    }

    protected override void Update() {
        base.Update();

        if (Input.GetKeyDown(KeyCode.Q))
            SpawnGeneric();
    }
    #endregion

    /// <summary>
    /// Spawn a Generic.
    /// </summary>
    public void SpawnGeneric() {
        GameObject generic = (GameObject) Instantiate(Resources.Load("Prefabs/Bots/Generic"));
        // New generic appears 1 unit along x from the master.
        generic.transform.position = transform.position + new Vector3(1, 0, 0);
    }

    /// <summary>
    /// Death of the Master.
    /// </summary>
    void OnDestroy() {
        // Losing the Master ends the game; a scene that unloads with the Master alive does not.
        if (health <= 0)
            Application.LoadLevel("Game Over");
    }
}
