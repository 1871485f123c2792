/*
 * Adds 10 energy when placed and takes the same 10 back when destroyed, so each tesla is worth 10
 * energy while it exists.
 */
using UnityEngine;

public class Tesla : Building
{
    protected override void Awake()
    {
        base.Awake();
        buildingType = BuildingType.TESLA;
    }

    protected override void Start()
    {
        base.Start();

        price = 6;
        GameResources.Instance.energy += 10;
    }

    protected override void Update()
    {
        base.Update();
    }

    public void OnDestroy()
    {
        GameResources.Instance.energy -= 10;
    }
}
