/*
 * Holds the list of rare items.
 */
using UnityEngine;
using System.Collections.Generic;

public class RareItemManager : MonoBehaviour
{
    public List<RareItem> rareItems;
}
