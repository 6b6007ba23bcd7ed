/*
 * Holds obstacle tuning: min and max gap ranges for critters and aerial objects, eagle and
 * bomb-carrier values, speed ranges, and per-type ObjectType lists for critters, aerials and
 * walls. UpgradeData.Reset reads initialEagleAcceleration, eagleFlightTime and boostPower as the
 * level-zero eagle and bomb-carrier upgrade values. Each ObjectType pairs an ObstacleTypes value
 * with hit points, coin drop, knockback and points. Its type checks decide which extra fields Odin
 * shows for that entry.
 */
using System;
using System.Collections.Generic;
using Sirenix.OdinInspector;
using UnityEngine;

public class ObjectDatabase : Singleton<ObjectDatabase>
{
    [Title("Critter Properties")]
    public float minRandomGapXBetweenObject;
    public float maxRandomGapXBetweenObject;
    [Title("Aerial Properties")]
    public float minGapXBetweenAerial;
    public float maxGapXBetweenAerial;
    public float minGapYBetweenAerialObject;
    public float maxGapYBetweenAerialObject;
    [Title("Eagle Properties")]
    public float eagleMinimumSpeed;
    public float eagleFlightTime;
    [Title("Bomb Carrier Properties")]
    public float boostPower;
    public float boostHeight;

    //life cycle
    public float minimumSpeed = 10f;
    public float minimumRandomSpeed = -10f;
    [SuffixLabel("0 means the same speed as player")]
    public float maximumRandomSpeed = -10f;

    //eagle
    public float eagleThrowPower = 15f;
    public float eagleThrowHeight = 1f;
    public float initialEagleAcceleration = 15f;

    [Title("Each Objects Properties")]
    public List<ObjectType> critters = new List<ObjectType>();
    public List<ObjectType> aerials = new List<ObjectType>();
    public List<ObjectType> walls = new List<ObjectType>();
}

[Serializable]
public class ObjectType
{
    /// <summary>
    /// The $ prefix makes Odin take the heading from the title member, so each list entry is
    /// labelled with its enum name.
    /// </summary>
    [Title("$title")]
    [EnumPaging]
    public ObstacleTypes type;
    public float hp;
    public bool dropCoin;
    public float coinDropAmount;
    /// <summary>
    /// Shown only when IsAerialObstacles is true, that is for EAGLE and BOMBCARRIER.
    /// </summary>
    [ShowIf("IsAerialObstacles")]
    public int priority;
    
    public string title => type.ToString();

    /// <summary>
    /// DEFAULT counts as moving alongside SOLDIER, EAGLE, BOMBCARRIER and BOMB; all other types
    /// return false.
    /// </summary>
    public bool IsMovingObstacles(){
        switch(type){
            case ObstacleTypes.DEFAULT:
            case ObstacleTypes.SOLDIER:
            case ObstacleTypes.EAGLE:
            case ObstacleTypes.BOMBCARRIER:
            case ObstacleTypes.BOMB:
                return true;
        }
        return false;
    }

    public bool IsAerialObstacles(){
        switch(type){
            case ObstacleTypes.EAGLE:
            case ObstacleTypes.BOMBCARRIER:
                return true;
        }
        return false;
    }

    public bool IsBigWall(){
        switch(type){
            case ObstacleTypes.BIGWALL:
                return true;
        }
        return false;
    }

    public float knockbackPower = 1;
    public float point = 1;

    [Title("Movement Properties", horizontalLine: false)]
    [ShowIf("IsMovingObstacles")]
    public float distanceToStartRunning = 30f;
}
