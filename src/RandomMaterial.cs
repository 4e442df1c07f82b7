/*
 * On Start, when autoSet is set, picks one of objs to stay active and gives every
 * SkinnedMeshRenderer below the object one shared skin, each picked at random. Both steps also run
 * from the context menu.
 */
using UnityEngine;
using DG.Tweening;

public class RandomMaterial : MonoBehaviour
{

    public Material[] skins;
    public SkinnedMeshRenderer[] body;
    public GameObject[] objs;
    public bool autoSet = true;

    public RandomMaterial()
    {

    }

    private void Start()
    {
        if (autoSet)
        {
            this.SetRandomObjs();
            this.SetRandomSkin();
        }

    }

    [ContextMenu("SetRandomSkin")]
    public void SetRandomSkin()
    {
        int index;
        // The int Range excludes its maximum, so index runs from 0 to Length - 1.
        index = UnityEngine.Random.Range(0, skins.Length);

        // body is refilled from the children every call, so any value set on it beforehand is
        // replaced.
        body = this.transform.GetComponentsInChildren<SkinnedMeshRenderer>();
        for (int i = 0; i < body.Length; i++)
        {
            // Every renderer gets the same material, not a separate pick each.
            body[i].material = skins[index];

        }
    }

    [ContextMenu("SetRandomObjs")]
    public void SetRandomObjs()
    {
        int index;
        // Exactly one object is left active and the others are deactivated.
        index = UnityEngine.Random.Range(0, objs.Length);
        for (int i = 0; i < objs.Length; i++)
        {
            if (i == index)
            {
                objs[i].SetActive(true);
            }
            else
            {
                objs[i].SetActive(false);
            }
        }


    }

}
