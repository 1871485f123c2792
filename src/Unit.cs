/*
 * Base for every unit, with shared health, owner and power fields and empty virtual Awake, Start
 * and Update that subclasses extend; units start switched off.
 */
using UnityEngine;

public class Unit : MonoBehaviour
{
    public UnitType unitType;
    public float health;
    public Player player;
    public bool isOn { get; set; }
    public float powerUsage;

    public Unit()
    {
        isOn = false;
    }

    protected virtual void Awake()
    {
        
    }

    protected virtual void Start()
    {
        
    }

    protected virtual void Update()
    {
        
    }
}
