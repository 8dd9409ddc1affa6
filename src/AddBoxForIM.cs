/*
 * Gives the GameController singleton this component's two inspector-filled lists on Start. The
 * empty lists created first are replaced at once, so both objects then share the same list
 * instances.
 */
using System.Collections.Generic;
using UnityEngine;

public class AddBoxForIM : MonoBehaviour
{
    public List<BoxCollider2D> ListTransformInsMonter;
    public List<GameObject> ListPositionLastMonster;
    // Use this for initialization
    void Start()
    {
        GameController.instance.ListTransformInsMonter = new List<BoxCollider2D>();
        GameController.instance.ListPositionLastMonster = new List<GameObject>();
        GameController.instance.ListTransformInsMonter = ListTransformInsMonter;
        GameController.instance.ListPositionLastMonster = ListPositionLastMonster;
    }
}
