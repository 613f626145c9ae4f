/*
 * Groups the game's enums for movement direction, language, purchase kind and egg species.
 */
using UnityEngine;


public class Enums
{
    
    public enum AutoMove { none, left, rigth }
    public enum LangType { ua, ru, en }

    public enum BuyType { open, speed }

    public enum EggType { none, chicken, turtle, penguin, crocodile, dracon, ostrich }
}
