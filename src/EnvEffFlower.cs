using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The title's falling petals. They fall down the screen, and a petal that leaves the bottom
/// comes back at the top.
/// </summary>
public class EnvEffFlower : MonoBehaviour
{
    private const float FALL_SPEED = 60f;   // canvas pixels a second

    private readonly List<Transform> petals = new List<Transform>();
    private readonly System.Random random = new System.Random();

    /// <summary>
    /// Makes petals with blank art at random places until there are count of them.
    /// </summary>
    public void Setup(int count)
    {
        while (petals.Count < count)
        {
            GameObject petal = new GameObject("petal");
            petal.AddComponent<Image>();
            petal.transform.SetParent(transform);
            petal.transform.localPosition = new Vector3(RandomOffset(CoordinateDef.VaildWidth), RandomOffset(CoordinateDef.VaildHeight), 0f);
            petals.Add(petal.transform);
        }
    }

    private float RandomOffset(float size)
    {
        return ((float)random.NextDouble() - 0.5f) * size;
    }

    void Update()
    {
        for (int i = 0; i < petals.Count; i++)
        {
            Vector3 pos = petals[i].localPosition;
            pos.y -= FALL_SPEED * Time.deltaTime;
            if (pos.y < -CoordinateDef.VaildHeight / 2)
            {
                pos.y += CoordinateDef.VaildHeight;
            }
            petals[i].localPosition = pos;
        }
    }
}
