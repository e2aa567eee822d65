/*
 * Only stores arrays of atlases and prefabs; it defines no methods.
 */
using UnityEngine;
using System.Security.Cryptography;


public class AssetsAggregator : MonoBehaviour {
    public UIAtlas[] atlases;
    
    public GameObject[] prefabs;
    

}
