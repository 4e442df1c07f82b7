/*
 * Base for components that turn the CurvySpline on the same object into a mesh. Update calls the
 * virtual UpdateMesh while autoRefresh or the one-shot refresh flag is set, and subclasses build a
 * Mesh and pass it to SetMesh. SetMesh puts the mesh into the MeshFilter and, when
 * meshColliderFlag is set, into a MeshCollider that it adds if missing.
 */
using UnityEngine;
using FluffyUnderware.Curvy;

[RequireComponent(typeof(MeshRenderer))]
[RequireComponent(typeof(CurvySpline))]
[RequireComponent(typeof(MeshFilter))]
public class CurvySplineMeshMaker : MonoBehaviour {

    public MeshFilter targetMeshFilter;
    public CurvySpline targetCurvySpline;

    public bool autoRefresh = false;

    public NormalDirection normalDirection = NormalDirection.Front;

    public Vector2 textureUnitSize = Vector2.one;

    public bool refresh = true;

    public bool meshColliderFlag = true;

    /// <summary>
    /// Unity calls Reset when the component is added or reset in the editor. It fills both targets
    /// from this object.
    /// </summary>
    public virtual void Reset()
    {
        this.targetMeshFilter = gameObject.GetComponent<MeshFilter>();
        this.targetCurvySpline = gameObject.GetComponent<CurvySpline>();
    }


    public virtual void Start () {

	}
	
    // Update is called once per frame
	public virtual void Update () {

        if (autoRefresh || refresh)
        {
            this.UpdateMesh();
        }
        
	}

    public virtual void SetMesh(Mesh targetMesh)
    {
        // The mesh built last time is dropped (at once, as the editor menu also rebuilds), so a
        // rebuild every frame leaves none behind.
        if (targetMeshFilter.sharedMesh != null)
        {
            DestroyImmediate(targetMeshFilter.sharedMesh);
        }
        targetMeshFilter.mesh = targetMesh;
        if (this.meshColliderFlag)
        {
            MeshCollider collider = this.gameObject.GetComponent<MeshCollider>();
            if(collider == null)
            {
                collider = this.gameObject.AddComponent<MeshCollider>();
            }
            // The collider is given the filter's sharedMesh, which is the mesh just assigned.
            collider.sharedMesh = targetMeshFilter.sharedMesh;
        }
    }

    public virtual void UpdateMesh()
    {
        // Clears the one-shot flag. Subclasses call this only after a successful build, so an
        // early return leaves refresh set and the build is tried again next frame.
        this.refresh = false;

    }
}
