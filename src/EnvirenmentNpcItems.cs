/*
 * Marks a group of scene objects as one unit that EnvirenmentNpcManager shows or hides, according
 * to the distance from this component's pivot.
 */
using System.Collections.Generic;
using UnityEngine;

public class EnvirenmentNpcItems : MonoBehaviour
{
    public Transform pivot;
    public List<GameObject> items = new List<GameObject>();

    /// <summary>
    /// Reset runs when the component is added in the editor, so by default the object hides itself
    /// and is measured from its own position.
    /// </summary>
    private void Reset()
    {
        pivot = transform;
        this.items.Add(gameObject);
    }

    void Start ()
    {
        AddToItemsManager();
	}

    /// <summary>
    /// 将项存放到管理器中
    /// </summary>
    private void AddToItemsManager()
    {
        if (EnvirenmentNpcManager.GetInstance() != null)
        {
            EnvirenmentNpcManager.GetInstance().AddItem(this);
        }
    }
}
