/*
 * Caps the meteor list that RewardController fills: once it holds 30 or more, each frame destroys
 * and removes one meteor.
 */
using System.Collections.Generic;
using UnityEngine;

public class SelfDestruct : MonoBehaviour
{

    public List<GameObject> meteors;

	// Use this for initialization
	void Start () {
        meteors = new List<GameObject> ();
	}
	
	// Update is called once per frame
	void Update ()
    {
		if(meteors.Count >= 30)
        {
            int furthest = 0;
            float furthestDistance = 0;
            for(int i = 0; i < meteors.Count; i++)
            {
                // x and y share one running maximum, so the pick is the meteor with the largest
                // single coordinate. With (3,5) and (6,1) the second is removed; if no coordinate
                // exceeds 0, index 0 goes.
                if (meteors[i].transform.position.x > furthestDistance)
                {
                    furthestDistance = meteors[i].transform.position.x;
                    furthest = i;
                }

                if (meteors[i].transform.position.y > furthestDistance)
                {
                    furthestDistance = meteors[i].transform.position.y;
                    furthest = i;
                }
            }
            Destroy(meteors[furthest]);
            meteors.RemoveAt(furthest);
        }

    }
}
