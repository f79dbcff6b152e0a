/*
 * Base component that gives a shop item an integer Index.
 */
using ShopGame.Scripts;
using UnityEngine;

public class ShopItemBase : MonoBehaviour
{
    public int Index;
}
