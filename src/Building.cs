/*
 * Base for placed structures: marks the unit as a building after the Unit setup in Awake, and
 * leaves the building kind and price to subclasses.
 */
using UnityEngine;

public class Building : Unit
{
    protected BuildingType buildingType;
    protected int price;

    protected override void Start()
    {
        base.Start();
    }

    protected override void Awake()
    {
        base.Awake();
        unitType = UnitType.BUILDING;
    }

    protected override void Update()
    {
        base.Update();
    }
}
