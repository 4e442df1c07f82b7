/*
 * Shows one of the skinned meshes and gives it the material at the same index, so skinMeshes and
 * skinMaterials are used as parallel lists. SortSkin orders both lists by name to line them up.
 * The index is chosen at random, from skinWanted's place in the list, or from the index field.
 */
using UnityEngine;
using UnityEngine.Events;

using System;
using System.Collections.Generic;
using DeadMosquito.AndroidGoodies.Sample;
using DeadMosquito.AndroidGoodies;


public class RandomPeople : MonoBehaviour
{
    public List<SkinnedMeshRenderer> skinMeshes;
    public List<Material> skinMaterials;
    public bool isAutoSet;

    public bool isRandom = true;

    public bool useNUm = true;

    public int index;

    public SkinnedMeshRenderer skinWanted;
    void Start()
    {
        if (isAutoSet) AutoSetSkin();
    }

    [ContextMenu("SortSkin")]
    public void SortSkin()
    {
        skinMeshes.Sort((x, y) => x.name.CompareTo(y.name));
        skinMaterials.Sort((x, y) => x.name.CompareTo(y.name));
    }

    [ContextMenu("RandomSet")]
    public void AutoSetSkin()
    {
        int _index = 0;
        // Random.Range with int arguments excludes the maximum, so four meshes give 0 to 3.
        if (isRandom)
            _index = UnityEngine.Random.Range(0, skinMeshes.Count);
        else
        {
            // skinWanted is searched for only when useNUm is false. If it is not found, _index
            // stays 0.
            if (!useNUm && skinWanted != null)
            {
                for(int i=0;i< skinMeshes.Count;i++)
                {
                    if (skinWanted == skinMeshes[i])
                    {
                        _index = i;
                        break;
                    }
                }
                
            }
            else _index = index;

            
        }
            
        
        // Every mesh except the chosen one is deactivated.
        for (int i = 0; i < skinMeshes.Count; i++)
            skinMeshes[i].gameObject.SetActive(i == _index);

        // skinMaterials needs at least _index + 1 entries.
        skinMeshes[_index].material = skinMaterials[_index];
    }
}
