/*
 * Builds an upright strip mesh along a spline's control points. Each point gives a bottom vertex
 * and a top vertex raised by HeighOffset, and each two pairs form a quad of two triangles. A
 * closed spline repeats the first point to close the ring. UVs grow across with ground distance
 * and up with height, both divided by textureUnitSize, and normals come from each quad's cross
 * product. The mesh goes to SetMesh, and the base UpdateMesh then clears refresh.
 */
using UnityEngine;
using System.Collections.Generic;
using FluffyUnderware.Curvy;

public class CurvySplineFenceMaker : CurvySplineMeshMaker
{
    public enum OffsetDirectionType
    {
        LocalDirection,
        WorldDirection
    }


    public OffsetDirectionType OffsetType = OffsetDirectionType.LocalDirection;

    public float fenceHeight = 1;

    public CurvySplineFenceMaker()
    {

    }

    /// <summary>
    /// With LocalDirection this is the spline transform's up scaled by fenceHeight, so the fence
    /// tilts with the spline object. With WorldDirection it points straight up.
    /// </summary>
    public Vector3 HeighOffset
    {
        get
        {
            if (OffsetType == OffsetDirectionType.LocalDirection)
            {
                return this.targetCurvySpline.transform.up * this.fenceHeight;
            }
            else
            {
                return Vector3.up * this.fenceHeight;
            }
        }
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
        // One quad needs two points. With fewer, an error is logged and the old mesh stays.
        // Because base.UpdateMesh is skipped, refresh stays set.
        if (this.targetCurvySpline.ControlPointCount < 2)
        {
            Debug.LogError("Point Count Limit Large Than 1");
            return;
        }

        int splineCount = this.targetCurvySpline.ControlPointCount;
        int Closed = this.targetCurvySpline.Closed ? 1 : 0;

        Mesh targetMesh = new Mesh();

        // There are two vertices per control point, plus one more pair when closed. For example, 4
        // closed points give 10 vertices, and index % splineCount wraps the last pair back to
        // point 0.
        Vector3[] sourceVerticles = new Vector3[(this.targetCurvySpline.ControlPointCount + Closed) * 2];
        Vector2[] uvs = new Vector2[sourceVerticles.Length];
        Vector4[] tangents = new Vector4[sourceVerticles.Length];
        Vector4 tangent = new Vector4(1, 0, 0, 1);
        Vector3[] normals = new Vector3[sourceVerticles.Length];
        Vector3 normal = new Vector3(0, 1, 0);

        Vector3 diff = Vector3.zero;
        float deltaX = 0;

        for (int i = 0; i < sourceVerticles.Length; i++)
        {
            int index = i / 2;

            if (i % 2 == 0)
            {
                sourceVerticles[i] = this.targetCurvySpline.transform.InverseTransformPoint(this.targetCurvySpline.ControlPoints[index % splineCount].Position);
            }
            else
            {
                // HeighOffset is a world direction, so it is added before turning into local space.
                sourceVerticles[i] = this.targetCurvySpline.transform.InverseTransformPoint(this.targetCurvySpline.ControlPoints[index % splineCount].Position + HeighOffset);
            }

            if (i == 0)
            {
                diff = Vector3.zero;
            }
            else
            {
                diff = sourceVerticles[i] - sourceVerticles[i - 1];
            }


            if (i % 2 == 0)
            {
                uvs[i].y = 0;
            }
            else
            {
                // For a top vertex, diff is the rise from its bottom partner, so v is height
                // divided by textureUnitSize.y.
                uvs[i].y = diff.y / this.textureUnitSize.y;
            }

            // Height is dropped so u grows only with ground distance. A bottom vertex measures
            // from the previous pair's top. Example: bottoms at local x 0 and 4, an unscaled
            // transform, LocalDirection and unit 2 give u values 0, 0, 2, 2.
            diff.y = 0;
            deltaX += diff.magnitude / this.textureUnitSize.x;
            uvs[i].x = deltaX;
            tangents[i] = tangent;
            normals[i] = normal;

        }

        // Each pair of vertices faces across the quad it starts (the last pair, its own quad's), to
        // the side its faces are drawn on.
        for (int i = 0; i + 3 < sourceVerticles.Length; i += 2)
        {
            // The sign flips when Front is not set, so a back-only fence is lit from its back
            // side.
            normals[i] = normals[i + 1] = normals[i + 2] = normals[i + 3] = Vector3.Cross(sourceVerticles[i + 1] - sourceVerticles[i], sourceVerticles[i + 2] - sourceVerticles[i]).normalized * ((this.normalDirection & FluffyUnderware.Curvy.NormalDirection.Front) != 0 ? 1 : -1);
        }


        List<int> triangleValue = new List<int>();

        List<Vector3> addNormals = new List<Vector3>();

        if ((this.normalDirection & FluffyUnderware.Curvy.NormalDirection.Front) != 0)
        {
            // There are (points - 1 + Closed) quads of two triangles each. For example, 4 open
            // points give 3 quads and 18 indices.
            int[] forwardTriangles = new int[(this.targetCurvySpline.ControlPointCount - 1 + Closed) * 2 * 3];
            for (int j = (this.targetCurvySpline.ControlPointCount - 1 + Closed) * 2, i = 0; i < j; i++)
            {
                int index = i / 2;
                if (i % 2 == 0)
                {
                    // Vertex index*2 is the bottom and index*2+1 is the top of the pair. The even
                    // triangle is bottom, top, next top, and the odd one is bottom, next top, next
                    // bottom.
                    forwardTriangles[(i * 3)] = index * 2;
                    forwardTriangles[(i * 3) + 1] = index * 2 + 1;
                    forwardTriangles[(i * 3) + 2] = index * 2 + 3;
                }
                else
                {
                    forwardTriangles[(i * 3)] = index * 2;
                    forwardTriangles[(i * 3) + 1] = index * 2 + 3;
                    forwardTriangles[(i * 3) + 2] = index * 2 + 2;
                }
            }

            triangleValue.AddRange(forwardTriangles);
        }

        // Back faces reuse the same vertices in reverse winding. With both flags set, each quad's
        // back faces share the front's normals.
        if ((this.normalDirection & FluffyUnderware.Curvy.NormalDirection.Back) != 0)
        {
            int[] backTriangles = new int[(this.targetCurvySpline.ControlPointCount - 1 + Closed) * 2 * 3];
            for (int j = (this.targetCurvySpline.ControlPointCount - 1 + Closed) * 2, i = 0; i < j; i++)
            {
                int index = i / 2;
                if (i % 2 == 0)
                {
                    backTriangles[(i * 3)] = index * 2;
                    backTriangles[(i * 3) + 1] = index * 2 + 3;
                    backTriangles[(i * 3) + 2] = index * 2 + 1;
                }
                else
                {
                    backTriangles[(i * 3)] = index * 2;
                    backTriangles[(i * 3) + 1] = index * 2 + 2;
                    backTriangles[(i * 3) + 2] = index * 2 + 3;
                }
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
