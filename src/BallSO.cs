/*
 * An asset-menu data record that pairs a ball ID and type with its prefab and a starting hp.
 */
using UnityEngine;


[CreateAssetMenu]
public class BallSO : ScriptableObject
{
    public int ID;
    public BallType type;
    public GameObject prefeb;

    public int hp = 100;
}
