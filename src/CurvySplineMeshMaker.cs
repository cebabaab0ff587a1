/*
 * Builds mesh data from a Curvy spline and hands it to this object's MeshFilter and, if
 * meshColliderFlag is set, a MeshCollider. A subclass overrides UpdateMesh. It first calls
 * GetSegmentPointTfWithCheckError to fill meshSegmentPointTfs with ascending tf samples between
 * FromTF and ToTF, spaced as Extrusion selects. It then samples positions with Interpolate and
 * passes the finished mesh to SetMesh. Start builds once when the filter has no mesh and then
 * disables the spline component. Static helpers swap UV axes and merge meshes by concatenating
 * their vertex data.
 */
using System.Collections.Generic;
using FluffyUnderware.Curvy;
using UnityEngine;

[RequireComponent(typeof(MeshFilter))]
[RequireComponent(typeof(MeshRenderer))]
public class CurvySplineMeshMaker : MonoBehaviour {
    //对象mesh过滤器
    public MeshFilter targetMeshFilter;

    //使用世界坐标
    public bool useWorldPosition;
    //目标样条
    public CurvySpline targetCurvySpline;
    //点方向类型
    public PointDirectionType pointDirectionType;
    [Header("编辑时实时更新")]
    public bool autoInEditRefresh;

    //曲线起始点比率
    public float FromTF;
    //归一化方向
    public NormalDirection normalDirection = NormalDirection.Front;
    //贴图单位尺寸
    public Vector2 textureUnitSize = Vector2.one;
    //贴图UV偏移
    public Vector2 textureUVOffset = Vector2.zero;
    //网格碰撞体标志
    public bool meshColliderFlag = true;
    //曲线结束点比率
    public float ToTF = 1;
    //样条直线段挤压
    public MeshSegmentExtrusion Extrusion = MeshSegmentExtrusion.SegmentPoint;
    //挤压参数
    public float ExtrusionParameter = 1;
    /// <summary>
    /// Replaced on every GetSegmentPointTfWithCheckError call; holds the ascending tf samples a
    /// subclass turns into vertices, and is empty after an invalid range or step.
    /// </summary>
    public List<float> meshSegmentPointTfs = new List<float>();
    
    /// <summary>
    /// 世界方向上向量
    /// </summary>
    /// <value>The world up direction.</value>
    public Vector3 worldUpDirection {
        // Reads the spline's transform, so targetCurvySpline must be assigned before this is used.
        get {
            return targetCurvySpline.transform.up;
        }
    }

    /// <summary>
    /// 世界方向右
    /// </summary>
    /// <value>The world right direction.</value>
    public Vector3 worldRightDirection {
        get {
            return targetCurvySpline.transform.right;
        }
    }

    /// <summary>
    /// Unity calls Reset when the component is added or reset in the editor, so the references get
    /// filled in without manual wiring.
    /// </summary>
    public virtual void Reset() {
        GetRequireComponent();
    }

    [ContextMenu("GetRequireComponent")]
    public virtual void GetRequireComponent() {
        // A filter on another object is replaced by this object's own filter, which
        // RequireComponent guarantees is present.
        if (targetMeshFilter == null || targetMeshFilter.gameObject != gameObject) {
            targetMeshFilter = gameObject.GetComponent<MeshFilter>();
        }
        // A spline on another object is kept unless this object carries its own spline, which then
        // takes over; a null reference is re-read and may stay null.
        if (targetCurvySpline == null || (targetCurvySpline.gameObject != gameObject && gameObject.GetComponent<CurvySpline>())) {
            targetCurvySpline = gameObject.GetComponent<CurvySpline>();
        }
    }
    
    public virtual void Start() {
        // Builds once at start only when the filter holds no mesh; only sharedMesh is read, since
        // reading .mesh makes Unity create an instance mesh when the shared one is null.
        if (targetMeshFilter != null && targetMeshFilter.sharedMesh == null) {
            UpdateMesh ();
        }
        // Runs after the optional build, so the spline is still enabled while it is sampled; it is
        // switched off on every Start whether or not a mesh was built.
        if (targetCurvySpline != null) {
            targetCurvySpline.enabled = false;
        }
    }

    public virtual void Update() {
        
    }

    public void CheckInEditAndUpdate() {
        if (CheckInEdit()) {
            UpdateMesh ();
        }
    }
    
    private bool CheckInEdit() {
        return false;
    }

    public virtual void SetMesh(Mesh targetMesh) {
        targetMeshFilter.mesh = targetMesh;
        // The collider is created on demand and given the filter's shared mesh, which after the
        // assignment above is the mesh just built; with the flag off, an existing collider is left
        // untouched.
        if (meshColliderFlag) {
            MeshCollider meshCollider = gameObject.GetComponent<MeshCollider>();
            if (meshCollider == null) {
                meshCollider = gameObject.AddComponent<MeshCollider>();
            }
            meshCollider.sharedMesh = targetMeshFilter.sharedMesh;
        }
    }

    public virtual void UpdateMesh() {
        
    }

    /// <summary>
    /// Copies position, rotation, parent and scale from the spline's object, so vertices expressed
    /// in spline-local space land in the same world place; does nothing when the spline sits on
    /// this object.
    /// </summary>
    public void SetTOSplineTransformInfo() {
        if (targetCurvySpline != null && targetCurvySpline.gameObject != gameObject) {
            gameObject.transform.position = targetCurvySpline.gameObject.transform.position;
            gameObject.transform.rotation = targetCurvySpline.gameObject.transform.rotation;
            gameObject.transform.parent = targetCurvySpline.gameObject.transform.parent;
            gameObject.transform.localScale = targetCurvySpline.gameObject.transform.localScale;
        }
    }

    /// <summary>
    /// Ignores the spline and returns the transform's parent-relative position.
    /// </summary>
    public Vector3 GetPosition(CurvySpline spline, Transform targetTransform) {
        return targetTransform.localPosition;
    }

    /// <summary>
    /// 世界位置
    /// </summary>
    /// <returns>The world position.</returns>
    /// <param name="spline">Spline.</param>
    /// <param name="segmentPosition">Segment position.</param>
    public Vector3 GetWorldPosition(CurvySpline spline, Vector3 segmentPosition) {
        // Maps a point from the spline's local space into world space.
        return spline.transform.TransformPoint(segmentPosition);
    }

    /// <summary>
    /// Rotation only: position and scale of the spline transform do not affect the result.
    /// </summary>
    public Vector3 GetWorldDirection(CurvySpline spline, Vector3 segmentDirection) {
        return spline.transform.TransformDirection(segmentDirection);
    }

    /// <summary>
    /// 本地位置
    /// </summary>
    /// <returns>The local position.</returns>
    /// <param name="spline">Spline.</param>
    /// <param name="segmentPosition">Segment position.</param>
    public Vector3 GetLocalPosition(CurvySpline spline, Vector3 segmentPosition) {
        // Inverse of GetWorldPosition: maps a world point into the spline's local space.
        return spline.transform.InverseTransformPoint(segmentPosition);
    }

    public Vector3 GetLocalDirection(CurvySpline spline, Vector3 segmentDirection) {
        return spline.transform.InverseTransformDirection(segmentDirection);
    }

    /// <summary>
    /// 插值
    /// </summary>
    /// <returns>The interpolate.</returns>
    /// <param name="spline">Spline.</param>
    /// <param name="tf">Local Transform Factor</param>
    public Vector3 Interpolate(CurvySpline spline, float tf, bool useWorldPosition=false) {
        // World mode converts the spline's world point into this object's local space, so vertices
        // fit this object wherever it sits. Local mode returns the spline-local point, which only
        // matches when this object shares the spline's transform, as SetTOSplineTransformInfo
        // arranges.
        return useWorldPosition ? transform.InverseTransformPoint(CurvySplineAdapter.WorldPosition(spline, tf)) : CurvySplineAdapter.LocalPosition(spline, tf);
    }

    /// <summary>
    /// 获取样条曲线正切向量
    /// </summary>
    /// <param name="spline">Spline.</param>
    /// <param name="tf">Local Transform Factor</param>
    public static Vector3 GetTangent(CurvySpline spline, float tf) {
        // Forward direction at tf; MoveByAngle compares these to measure how far the curve has
        // turned.
        return CurvySplineAdapter.TfToForward(spline, tf);
    }

    /// <summary>
    /// Returns true on error, so callers abort on true. Sampling still runs after a control point
    /// error, and the ref list is replaced in every case.
    /// </summary>
    public bool GetSegmentPointTfWithCheckError(CurvySpline sectionSpline, ref List<float> meshSegmentPointTfs, MeshSegmentExtrusion Extrusion,float ExtrusionParameter, float FromTF, float ToTF) {
        bool hasError = false;
        // Forces a refresh through the adapter before counts and distances are read.
        CurvySplineAdapter.ForceRefresh(sectionSpline);
        //控制点不足
        if (sectionSpline.ControlPointCount < 2) {
            Debug.LogError("Point Count Limit Large Than 1");
            hasError = true;
        }
        meshSegmentPointTfs = GetSegmentPointTf(sectionSpline, Extrusion, ExtrusionParameter, FromTF, ToTF);
        if (meshSegmentPointTfs.Count == 0) {
            Debug.LogError("Error Tf Range Or ExtrusionParameter");
            hasError = true;
        }
        return hasError;
    }

    public List<float> GetSegmentPointTf(CurvySpline Spline, MeshSegmentExtrusion Extrusion, float ExtrusionParameter, float FromTF=0, float ToTF=1) {
        // Out-of-range bounds are clamped first; for example, ToTF 1.5 becomes 1.
        FromTF = Mathf.Clamp01(FromTF);
        ToTF = Mathf.Clamp01(ToTF);
        List<float> meshSegmentPointTfs = new List<float>();
        
        // An empty or reversed range, or a non-positive step in the stepped modes, yields an empty
        // list; a step of zero or less would never advance tf.
        if (FromTF < ToTF && ((Extrusion == MeshSegmentExtrusion.SegmentPoint) || ExtrusionParameter > 0)) {
            float tf = FromTF;
            switch (Extrusion)
            {
                // Steps tf by a constant amount: From 0, To 1, step 0.3 gives 0, 0.3, 0.6 and
                // about 0.9, then 1 is appended below.
                case MeshSegmentExtrusion.FixedF:
                    while (tf < ToTF)
                    {
                        meshSegmentPointTfs.Add(tf);
                        tf += ExtrusionParameter;
                    }
                    break;
                // Steps by arc length: FromTF is converted to a distance, ExtrusionParameter is
                // added each time, and the sum is converted back, so samples sit evenly along the
                // curve.
                case MeshSegmentExtrusion.FixedDistance:
                    float distance = Spline.TFToDistance(FromTF);
                    tf = Spline.DistanceToTF(distance);
                    while (tf < ToTF)
                    {
                        meshSegmentPointTfs.Add(tf);
                        distance += ExtrusionParameter;
                        tf = Spline.DistanceToTF(distance);
                    }
                    break;
                // Advances tf until the tangent has turned ExtrusionParameter degrees from the
                // previous sample, so curved stretches get more samples than straight ones.
                case MeshSegmentExtrusion.Adaptive:
                    int direction = 1;
                    while (tf < ToTF)
                    {
                        meshSegmentPointTfs.Add(tf);
                        MoveByAngle(Spline,ref tf, ref direction, ExtrusionParameter, CurvyClamping.Clamp, 0.005f);
                    }
                    break;
                // Samples only segment boundaries, taking each segment's Distance over the spline
                // Length as its tf.
                case MeshSegmentExtrusion.SegmentPoint:
                    meshSegmentPointTfs.Add (tf);
                    for (int index = 0; index < Spline.Segments.Count; index++)
                    {
                        float tmpSegmentDistanceTf = Spline.Segments [index].Distance/Spline.Length;
                        // Keeps boundaries strictly inside (tf, ToTF) and stops at the first one
                        // at or past ToTF. Example: length 10, boundaries at 0, 4 and 7, From 0.1,
                        // To 0.8 gives 0.1, 0.4, 0.7, then 0.8 is appended.
                        if (tmpSegmentDistanceTf > tf) {
                            if (tmpSegmentDistanceTf < ToTF) {
                                tf = tmpSegmentDistanceTf;
                                meshSegmentPointTfs.Add (tf);
                            } else {
                                break;
                            }


                        }
                    }
                    break;
            }
            //尾部避免浮点数错误
            if (meshSegmentPointTfs.Count > 0 && !Mathf.Approximately(meshSegmentPointTfs[meshSegmentPointTfs.Count-1], ToTF)) {
                meshSegmentPointTfs.Add(ToTF);
            }
        }
        
        return meshSegmentPointTfs;
    }

    /// <summary>
    /// Uv重复方向检查
    /// </summary>
    public static void CheckUvRepeat(ref Vector2[] uv, UVRepeatDirection repeatDirection) {
        if (repeatDirection == UVRepeatDirection.noRepeat) {
            return;
        }
        // Any direction other than noRepeat swaps u and v of every element in place; for example,
        // (0.2, 0.7) becomes (0.7, 0.2).
        for (int index = 0; index < uv.Length; index++) {
            Vector2 tmpUvVector = uv[index];
            float tmpSwapNum = tmpUvVector.x;
            tmpUvVector.x = tmpUvVector.y;
            tmpUvVector.y = tmpSwapNum;
            uv[index] = tmpUvVector;
        }
    }
    
    /// <summary>
    /// 按角度平移
    /// </summary>
    /// <returns>The by angle.</returns>
    /// <param name="tf">Tf.</param>
    /// <param name="direction">Direction.</param>
    /// <param name="angle">Angle.</param>
    /// <param name="clamping">Clamping.</param>
    /// <param name="stepSize">Step size.</param>
    private Vector3 MoveByAngle(CurvySpline spline, ref float tf, ref int direction, float angle, CurvyClamping clamping, float stepSize) {

        // PingPong is rejected up front, so the wrap step below only handles Loop and Clamp.
        if (clamping == CurvyClamping.PingPong) {
            Debug.LogError("CurvySplineBase.MoveByAngle: PingPong clamping isn't supported!");
            return Vector3.zero;
        }
        // The step is kept at 0.0001 or more so the walk always advances.
        stepSize = Mathf.Max(0.0001f, stepSize);
        Vector3 start_forward = GetTangent(spline,tf);
        Vector3 res = Vector3.zero;
        float last_angle = 0;
        // Caps the walk at 10000 steps; when the cap is used up, Vector3.zero is returned and tf
        // keeps its last stepped value.
        int safety = 10000;
        while (safety-- > 0) {
            tf = tf + stepSize * direction;
            // Clamp stops at the spline end and returns that end point; Loop wraps tf back into
            // 0..1.
            if (tf > 1) {
                if (clamping == CurvyClamping.Loop)
                    tf -= 1f;
                else {// Clamp
                    tf = 1f;
                    return Interpolate(spline, 1f, false);
                }
            } else if (tf < 0) {
                if (clamping == CurvyClamping.Loop)
                    tf += 1f;
                else { // Clamp
                    tf = 0f;
                    return Interpolate(spline, 0, false);
                }
            }
            res = GetTangent(spline, tf);
            float res_angle = Vector3.Angle(start_forward, res);
            // Once the turn reaches the target, non-linear splines interpolate tf between the
            // previous and current step. For example, a target of 10°, a previous 8° and a current
            // 12° move tf back half a step. GetSegmentPointTf uses only the updated tf, not the
            // returned point.
            if (res_angle >= angle) {
                if (spline.Interpolation != CurvyInterpolation.Linear)
                    tf = Mathf.Lerp(tf - stepSize * direction, tf, (angle - last_angle) / (res_angle - last_angle));
                return Interpolate(spline,tf, false);
            }
            last_angle = res_angle;
        }
        return Vector3.zero;
    }


    /// <summary>
    /// 两个网格合并
    /// </summary>
    /// <returns>The mesh.</returns>
    /// <param name="a">The first mesh.</param>
    /// <param name="b">The second mesh.</param>
    public static Mesh CombineMesh(Mesh a,Mesh b) {
        return CombineMesh (new List<Mesh>{ a, b });
    }

    public static Mesh CombineMesh(List<Mesh> meshList) {

        // Returns null for a null or empty list; null entries inside the list are skipped.
        if (meshList == null || meshList.Count == 0) {
            return null;
        }
        List<Vector3> tmpVertices = new List<Vector3>();
        List<Vector2> tmpUv = new List<Vector2>();
        List<Vector4> tmpTangent = new List<Vector4>();
        List<Vector3> tmpNormal = new List<Vector3>();
        List<int> tmpTriangles = new List<int>();

        Mesh resultMesh = new Mesh ();
        for (int meshIndex = 0; meshIndex < meshList.Count; meshIndex++) {
            if (meshList[meshIndex] != null) {
                // Each mesh's triangle indices are offset by the vertices already gathered: if the
                // first mesh has 4 vertices, the second mesh's index 0 becomes 4.
                int alreadyTriangleIndex = tmpVertices.Count;
                tmpVertices.AddRange (meshList[meshIndex].vertices);
                tmpUv.AddRange (meshList[meshIndex].uv);
                tmpTangent.AddRange (meshList[meshIndex].tangents);
                tmpNormal.AddRange (meshList[meshIndex].normals);
                for (int tmpTriangleIndex = 0; tmpTriangleIndex < meshList[meshIndex].triangles.Length; tmpTriangleIndex++) {
                    tmpTriangles.Add (meshList[meshIndex].triangles [tmpTriangleIndex] + alreadyTriangleIndex);
                }
            }
        }

        // The result holds one submesh, and its uv, tangent and normal arrays are concatenated in
        // the same mesh order as the vertices.
        resultMesh.vertices = tmpVertices.ToArray ();
        resultMesh.uv = tmpUv.ToArray ();
        resultMesh.tangents = tmpTangent.ToArray ();
        resultMesh.normals = tmpNormal.ToArray ();
        resultMesh.triangles = tmpTriangles.ToArray ();
        return resultMesh;
    }

}
