/*
 * Builds a flat polygon whose outline is the spline sampled between FromTF and ToTF,
 * fan-triangulates it and hands it to SetMesh. Each sample becomes one vertex with planar UVs
 * taken from its x and z, a fixed tangent and an upward normal.
 */
using System.Collections.Generic;
using FluffyUnderware.Curvy;
using UnityEngine;

public class CurvySplinePlaneMaker : CurvySplineMeshMaker {
    public CurvySplinePlaneMaker() {
    }

    #region override

    [ContextMenu("UpdateMesh")]
    public override void UpdateMesh() {
        // Nothing is built until both the filter and the spline are assigned.
        if (targetMeshFilter == null || targetCurvySpline == null) {
            return;
        }
        // True means sampling failed, so the current mesh is left unchanged.
        if (GetSegmentPointTfWithCheckError(targetCurvySpline, ref meshSegmentPointTfs, Extrusion, ExtrusionParameter, FromTF, ToTF)) {
            return;
        }

        int tmpVerticesCount = meshSegmentPointTfs.Count;

        Mesh resultMesh = new Mesh();

        Vector3[] tmpVertices = new Vector3[tmpVerticesCount];
        Vector2[] tmpUv = new Vector2[tmpVertices.Length];
        Vector4[] tmpTangent = new Vector4[tmpVertices.Length];
        Vector4 tmpTangentVector = new Vector4(1.0f, 0.0f, 0.0f, 1.0f);
        Vector3[] tmpNormals = new Vector3[tmpVertices.Length];
        Vector3 tmpNormalsVector = new Vector3(0.0f, 1.0f, 0.0f);

        for (int vertIndex = 0; vertIndex < tmpVertices.Length; vertIndex++) {

            tmpVertices[vertIndex] = Interpolate(targetCurvySpline, meshSegmentPointTfs[vertIndex], useWorldPosition);
            // UVs project the vertex onto the XZ plane: x 3 with unit size 2 gives u 1.5 before
            // the offset is added.
            tmpUv[vertIndex] = new Vector2(
                tmpVertices[vertIndex].x / textureUnitSize.x, tmpVertices[vertIndex].z / textureUnitSize.y) + textureUVOffset;
            tmpTangent[vertIndex] = tmpTangentVector;
            tmpNormals[vertIndex] = tmpNormalsVector;
        }

        List<int> tris = new List<int>();
        List<Vector3> norms = new List<Vector3>();

        // Front fans each triangle from vertex 0 as (0, i+1, i+2), Back uses the reversed winding,
        // and both flags together give a double-sided plane. Five samples give three triangles per
        // side; two samples give none.
        if ((normalDirection & NormalDirection.Front) != 0) {
            int[] f = new int[(tmpVertices.Length - 2) * 3];
            for (int i = 0; i < tmpVertices.Length - 2; i++) {
                f[i * 3] = 0;
                f[i * 3 + 1] = (i + 1);
                f[i * 3 + 2] = (i + 2);
            }
            tris.AddRange(f);
        }
        if ((normalDirection & NormalDirection.Back) != 0) {
            int[] b = new int[(tmpVertices.Length - 2) * 3];
            for (int i = 0; i < tmpVertices.Length - 2; i++) {
                b[i * 3] = (i + 2);
                b[i * 3 + 1] = (i + 1);
                b[i * 3 + 2] = 0;
            }
            tris.AddRange(b);
        }

        norms.AddRange(tmpNormals);

        resultMesh.vertices = tmpVertices;
        resultMesh.uv = tmpUv;
        resultMesh.tangents = tmpTangent;
        resultMesh.triangles = tris.ToArray();
        resultMesh.normals = norms.ToArray();
        
        SetMesh(resultMesh);
        base.UpdateMesh();
    }

    #endregion
}
