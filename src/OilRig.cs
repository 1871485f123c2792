/*
 * Adds organics every frame at speed per second, 6 by default; touching a mining spot consumes it
 * and raises the rate to 15.
 */
using UnityEngine;

public class OilRig : Building
{
    public float speed = 6;

    protected override void Awake()
    {
        base.Awake();
        buildingType = BuildingType.OIL_RIG;
    }

    protected override void Start()
    {
        base.Start();

        price = 8;
    }

    protected override void Update()
    {
        base.Update();
        GameResources.Instance.organics += Time.deltaTime*speed;
    }

    public void OnTriggerEnter(Collider c)
    {
        if (c.GetComponent<MiningSpot>() != null)
        {
            // Any number of spots leaves the rate at 15.
            speed = 15;
            Destroy(c.gameObject);
        }
    }
}
