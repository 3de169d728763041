/*
 * Keeps a static list of every registered flower. Propagate first grows every listed flower. It
 * then walks the list again and asks GridFunctions about each flower's grid neighbours. It also
 * draws a random value for each flower.
 */
using System.Collections.Generic;
using UnityEngine.Tilemaps;
using UnityEngine;

public class FlowerManager: MonoBehaviour
{
    private static FlowerManager Instance;
    public GameObject flowerObject;
    FlowerController currentFlower;

    /// <summary>
    /// Static, so entries outlive scene loads; a flower on private property removes itself before
    /// it is destroyed.
    /// </summary>
    public static List<FlowerController> AllFlowers = new List<FlowerController>();

    public static void Register(FlowerController flower) {
        AllFlowers.Add(flower);
    }

    

    /// <summary>
    /// Called by GameController once at the end of each day.
    /// </summary>
    public void Propagate() {

        
        foreach (FlowerController flow in AllFlowers) {
            flow.Grow();
        }

        foreach (FlowerController flow in AllFlowers) {

            FlowerController thisFlower = flow.GetComponent<FlowerController>();
            GridFunctions.Instance.hasFourNeighbors(thisFlower.flowerGridPosition);
            GridFunctions.Instance.getNeighbors(thisFlower.flowerGridPosition);

            float propagateOdds = Random.value;

        }

    }
}
