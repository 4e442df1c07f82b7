/*
 * Builds a flat polygon from a spline's control points as a triangle fan around the first point.
 * UVs are planar, from local x and z divided by textureUnitSize, and every normal is local up. The
 * Front and Back flags each add the fan in one winding. The result goes through SetMesh.
 */
using UnityEngine;
using System.Collections.Generic;
using FluffyUnderware.Curvy;


public class CurvySplinePlaneMaker : CurvySplineMeshMaker
{

    public CurvySplinePlaneMaker()
    {

    }

    void Start()
    {

    }

    [ContextMenu("UpdateMesh")]
    public override void UpdateMesh()
    {
        if (this.targetMeshFilter == null || this.targetCurvySpline == null)
        {
            return;
        }

        this.targetCurvySpline.Refresh();
        // A fan needs three points. With fewer, an error is logged, the old mesh stays, and
        // refresh stays set.
        if (this.targetCurvySpline.ControlPointCount < 3)
        {
            Debug.LogError("Point Count Limit Large Than 2");
            return;
        }

        Mesh targetMesh = new Mesh();

        Vector3[] sourceVerticles = new Vector3[this.targetCurvySpline.ControlPointCount];
        Vector2[] uvs = new Vector2[sourceVerticles.Length];
        Vector4[] tangents = new Vector4[sourceVerticles.Length];
        Vector4 tangent = new Vector4(1, 0, 0, 1);
        Vector3[] normals = new Vector3[sourceVerticles.Length];
        Vector3 normal = new Vector3(0, 1, 0);

        for (int i = 0; i < sourceVerticles.Length; i++)
        {

            sourceVerticles[i] = this.targetCurvySpline.transform.InverseTransformPoint(this.targetCurvySpline.ControlPoints[i].Position);
            // Example: a point at local (4, 0, 6) with unit size (2, 3) gets uv (2, 2).
            uvs[i] = new Vector2(sourceVerticles[i].x / this.textureUnitSize.x, sourceVerticles[i].z / this.textureUnitSize.y);
            tangents[i] = tangent;
            normals[i] = normal;
        }
       

        List<int> triangleValue = new List<int>();

        List<Vector3> addNormals = new List<Vector3>();

        if ((this.normalDirection & FluffyUnderware.Curvy.NormalDirection.Front) != 0)
        {
            int[] forwardTriangles = new int[(sourceVerticles.Length - 2) * 3];
            // Example: 5 points give triangles (0,1,2), (0,2,3) and (0,3,4), which is 9 indices.
            for (int i = 0; i < sourceVerticles.Length - 2; i++)
            {
                forwardTriangles[(i * 3)] = 0;
                forwardTriangles[(i * 3) + 1] = (i + 1);
                forwardTriangles[(i * 3) + 2] = (i + 2);
            }

            triangleValue.AddRange(forwardTriangles);
        }

        if ((this.normalDirection & FluffyUnderware.Curvy.NormalDirection.Back) != 0)
        {
            int[] backTriangles = new int[(sourceVerticles.Length - 2) * 3];
            for (int i = 0; i < sourceVerticles.Length - 2; i++)
            {
                // This is the same fan in reverse winding. Its normals still point local up.
                backTriangles[(i * 3)] = (i + 2);
                backTriangles[(i * 3) + 1] = (i + 1);
                backTriangles[(i * 3) + 2] = 0;
                
            }
            triangleValue.AddRange(backTriangles);
        }

        addNormals.AddRange(normals);

        targetMesh.vertices = sourceVerticles;
        targetMesh.uv = uvs;
        targetMesh.tangents = tangents;
        targetMesh.triangles = triangleValue.ToArray();
        targetMesh.normals = addNormals.ToArray();
        this.SetMesh(targetMesh);
        base.UpdateMesh();
    }
}
