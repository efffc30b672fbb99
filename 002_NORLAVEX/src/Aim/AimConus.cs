/*
 * Draws a flat, fan-shaped aiming indicator on the local XZ plane as a mesh with two ring bands.
 * The outer band runs from a fill boundary out to Distance, and the inner band runs from
 * DistanceInner to that boundary; FillAmount moves the boundary between the two radii. Each frame
 * Update advances at most one timed animation (fill, angle or distance). While the indicator is
 * visible and the object has moved, it also casts obstacle rays. It rebuilds the mesh only when a
 * shape or color field differs from the values recorded by the last GenerateMesh. With
 * RaycastObstacles on, per-segment hit distances shorten the fan so it stops at obstacles. Awake
 * must run before ShowConus or HideConus, since both use the cached renderer.
 */
using JetBrains.Annotations;
using UnityEngine;

namespace NORLAVEX.Aim {
    [RequireComponent(typeof(MeshFilter))]
    [RequireComponent(typeof(MeshRenderer))]
    public class AimConus : MonoBehaviour {
        /// <summary>
        /// Full opening angle of the fan in degrees: GenerateMesh divides it by 180 to get radians,
        /// and the raycast sweep passes it to Transform.Rotate, which takes degrees.
        /// </summary>
        public float Angle;
        /// <summary>
        /// Outer radius, serialized privately and read and written through the Distance property.
        /// </summary>
        [SerializeField, UsedImplicitly] private float _distance;
        /// <summary>
        /// Inner radius where the filled band starts; at FillAmount 0 the fill boundary sits here
        /// too.
        /// </summary>
        public float DistanceInner;

        /// <summary>
        /// The Range attribute limits only the Inspector. ChangeFillAmount can push the value past
        /// 1, and GenerateMesh tolerates that because Mathf.Lerp clamps its fraction.
        /// </summary>
        [Range(0, 1)]
        [SerializeField, UsedImplicitly]
        private float _fillAmount;

        public Gradient FillGradient;
        public Transform RaycastTransform;
        /// <summary>
        /// ColorBase tints the outer, unfilled band and ColorFilled tints the inner band;
        /// GenerateMesh reads both on every build, and changing either triggers a rebuild.
        /// </summary>
        public Color ColorBase = new Color(1f, 1f, 1f, 0.5f);
        public Color ColorFilled = new Color(1f, 1f, 0f, 0.5f);
        /// <summary>
        /// Number of arc segments in each band; changing it makes Update reallocate every buffer.
        /// </summary>
        public int SegmentCount = 16;
        public bool RaycastObstacles = true;
        /// <summary>
        /// Layers the obstacle rays test against. The default 0 matches no layer, so rays find
        /// nothing and the fan keeps its full length until a mask is set.
        /// </summary>
        public LayerMask Mask = 0;
        /// <summary>
        /// World-space height of the ray origins, replacing the y of RaycastTransform.
        /// </summary>
        public float RaycastHeightPosition = 1.35f;

        private bool _isConusVisible;
        private MeshRenderer _meshRenderer;
        private MeshFilter _meshFilter;
        /// <summary>
        /// Starts true so the first Update builds the mesh. Fresh raycast results set it again,
        /// because they change the geometry without touching any compared field.
        /// </summary>
        private bool _needUpdate = true;
        /// <summary>
        /// Snapshot written at the end of GenerateMesh; Update compares against these values to
        /// skip rebuilds when nothing changed.
        /// </summary>
        private float _anglePrev;
        private float _distancePrev;
        private float _distanceInnerPrev;
        private float _fillAmountPrev;
        private int _segmentCountPrev = 16;
        private Color _colorBasePrev = new Color(1f, 1f, 1f, 0.5f);
        private Color _colorFilledPrev = new Color(1f, 1f, 0f, 0.5f);
        /// <summary>
        /// One duration and one elapsed timer serve all three animations, so each Start call resets
        /// the timer of whichever animation is running.
        /// </summary>
        private float _duration;
        private float _totalElapsedTime;
        private float _endAngleValue;
        private float _endDistanceValue;
        private bool _startChangeFillAmount = false;
        private bool _startChangeAngle = false;
        private bool _startChangeDistance = false;
        /// <summary>
        /// Write cursors into the vertex array (i) and triangle-index array (t) during
        /// GenerateMesh; ProceedRaycastObstacles also uses i as its loop counter.
        /// </summary>
        private int i = 0;
        private int t = 0;
        private float step;
        private float cos0;
        private float sin0;
        private float cos1;
        private float sin1;
        private float center;
        private float start;
        private float _distanceTransformed;
        private float _distanceInnerTransformed;
        private float _centerTransformed;
        private Color _colorBase;
        private Color _colorFill;
        private Mesh _mesh;
        private Vector3[] _vertices;
        private Vector2[] _uv;
        private Color[] _colors;
        private int[] _triangles;
        /// <summary>
        /// Per segment, the fraction of Distance left free by the nearest obstacle, or 1 when the
        /// ray hits nothing.
        /// </summary>
        private float[] _raycastDistanceKoefs;
        /// <summary>
        /// Fixed buffer for RaycastNonAlloc, so at most 32 hits per ray are considered.
        /// </summary>
        private RaycastHit[] _raycastHits;
        private Ray _ray;
        private Vector3 _prevPosition = Vector3.zero;
        private Quaternion _prevRotation = Quaternion.identity;

        /// <summary>
        /// Called on every animation frame with the seconds elapsed since that animation started.
        /// </summary>
        public System.Action<float> OnUpdateAction { get; set; }
        /// <summary>
        /// Called once when a running fill, angle or distance animation reaches its end value.
        /// </summary>
        public System.Action OnChangeCompleteAction { get; set; }

        public float Distance {
            get => _distance;
            set => _distance = value;
        }

        public float FillAmount {
            get => _fillAmount;
            set => _fillAmount = value;
        }

        /// <summary>
        /// AllocMemory builds a mesh through the MeshFilter, so both components must be cached
        /// first; the indicator then starts hidden.
        /// </summary>
        private void Awake() {
            _meshFilter = GetComponent<MeshFilter>();
            _meshRenderer = GetComponent<MeshRenderer>();
            AllocMemory();
            HideConus();
        }

        private void Update() {
            if (Input.GetKeyUp(KeyCode.G)) {
                Vector3 pos = transform.position + transform.forward;
                pos.y = 0.064f;
                (Instantiate(Resources.Load("Graffiti/Graffiti00")) as GameObject).transform.position = pos;
            }

            // Animations run before the change checks below, so a value they set is drawn in the
            // same frame.
            CheckAnimation();
            if (RaycastObstacles && _isConusVisible) {
                // Rays are recast only while visible and after the transform moved or turned;
                // otherwise the coefficients keep their last values.
                if (_prevPosition != transform.position || _prevRotation != transform.rotation) {
                    ProceedRaycastObstacles();
                    _needUpdate = true;
                    _prevPosition = transform.position;
                    _prevRotation.Set(transform.rotation.x, transform.rotation.y, transform.rotation.z,
                        transform.rotation.w);
                }
            }

            // A new SegmentCount needs new arrays; AllocMemory regenerates the mesh itself, which
            // also records the new count.
            if (SegmentCount != _segmentCountPrev) {
                AllocMemory();
            } else {
                if (_needUpdate) {
                    GenerateMesh();
                    _needUpdate = false;
                } else {
                    // Mathf.Approximately ignores tiny float differences, so they don't cause
                    // rebuilds.
                    if (!Mathf.Approximately(Angle, _anglePrev) ||
                        !Mathf.Approximately(Distance, _distancePrev) ||
                        !Mathf.Approximately(DistanceInner, _distanceInnerPrev) ||
                        !Mathf.Approximately(FillAmount, _fillAmountPrev) ||
                        ColorBase != _colorBasePrev || ColorFilled != _colorFilledPrev) {
                        GenerateMesh();
                    }
                }
            }
        }

        public void ShowConus() {
            // Builds a mesh first if the filter has none yet.
            if (_meshFilter.mesh == null) {
                GenerateMesh();
            }

            _meshRenderer.enabled = true;
            _isConusVisible = true;
        }

        /// <summary>
        /// Animates FillAmount from 0 up to 1 over the given seconds; it takes no target value.
        /// </summary>
        public void StartChangeFillAmount(float duration) {
            _duration = duration;
            _totalElapsedTime = 0f;
            _startChangeFillAmount = true;
        }
        
        public void StartChangeAngle(float duration, float endAngleValue) {
            _duration = duration;
            _endAngleValue = endAngleValue;
            _totalElapsedTime = 0f;
            _startChangeAngle = true;
        }
        
        public void StartChangeDistance(float duration, float endDistanceValue) {
            _duration = duration;
            _endDistanceValue = endDistanceValue;
            _totalElapsedTime = 0f;
            _startChangeDistance = true;
        }

        /// <summary>
        /// Only one animation advances per frame, in the order fill, angle, distance; a later one
        /// waits until the earlier one finishes.
        /// </summary>
        private void CheckAnimation() {
            if (_startChangeFillAmount) {
                ChangeFillAmount();
            } else if (_startChangeAngle) {
                ChangeAngle();
            } else if (_startChangeDistance) {
                ChangeDistance();
            }
        }

        private void ChangeFillAmount() {
            UpdateTime();
            // Example: with a duration of 2 s and 0.5 s elapsed, FillAmount is 0.25. The value is
            // not clamped and can slightly overshoot 1 on the last frame.
            FillAmount = _totalElapsedTime / _duration;
            if (FillAmount >= 1f) { 
                _startChangeFillAmount = false;
                OnChangeCompleteAction?.Invoke();
            }
        }

        private void ChangeAngle() {
            UpdateTime();
            // Angle grows from 0, not from its current value, toward the end value. For example,
            // end 60, duration 2 s and 0.5 s elapsed gives 15. Min caps the fraction at 1, so the
            // last frame lands exactly on the end value and the >= test stops the animation.
            Angle = _endAngleValue * Mathf.Min(_totalElapsedTime / _duration, 1f);
            if (Angle >= _endAngleValue) {
                _startChangeAngle = false;
                OnChangeCompleteAction?.Invoke();
            }
        }

        private void ChangeDistance() {
            UpdateTime();
            // Same scheme as ChangeAngle, applied to Distance and also starting from 0.
            Distance = _endDistanceValue * Mathf.Min(_totalElapsedTime / _duration, 1f);
            if (Distance >= _endDistanceValue) {
                _startChangeDistance = false;
                OnChangeCompleteAction?.Invoke();
            }
        }

        /// <summary>
        /// Accumulates frame time and reports it before the caller computes the new value.
        /// </summary>
        private void UpdateTime() {
            _totalElapsedTime += Time.deltaTime;
            OnUpdateAction?.Invoke(_totalElapsedTime);
        }

        public void HideConus() {
            _meshRenderer.enabled = false;
            _isConusVisible = false;
        }

        private void AllocMemory() {
            _mesh = new Mesh();
            // Two bands of SegmentCount quads, each quad taking 4 vertices and 6 triangle indices;
            // a SegmentCount of 16 gives 128 vertices and 192 indices.
            _vertices = new Vector3[SegmentCount * 4 * 2];
            _uv = new Vector2[SegmentCount * 4 * 2];
            _colors = new Color[SegmentCount * 4 * 2];
            _triangles = new int[SegmentCount * 6 * 2];
            // The coefficient array is always allocated, so RaycastObstacles can be switched on
            // at any time.
            _raycastDistanceKoefs = new float[SegmentCount];
            _raycastHits = new RaycastHit[32];

            GenerateMesh();
        }

        private void ProceedRaycastObstacles() {
            float halfAngle = Angle * 0.5f;
            float segmentAngle = Angle * (1f / SegmentCount);
            // Resets the helper, turns it to half a segment inside one edge, then steps one
            // segment per ray, so ray i runs through the middle of segment i's arc. For example,
            // Angle 60 with SegmentCount 16 gives 3.75° segments, a 31.875° initial turn and a
            // first ray at 28.125°.
            RaycastTransform.localRotation = Quaternion.identity;
            RaycastTransform.Rotate(RaycastTransform.up, halfAngle + segmentAngle * 0.5f);

            Vector3 pos = RaycastTransform.position;
            pos.y = RaycastHeightPosition;
            for (i = 0; i < SegmentCount; i++) {
                RaycastTransform.Rotate(RaycastTransform.up, -segmentAngle);
                _raycastDistanceKoefs[i] = 1f;
                _ray = new Ray(pos, RaycastTransform.forward);
                int hitCount = Physics.RaycastNonAlloc(_ray, _raycastHits, Distance, Mask);
                if (hitCount > 0) {
                    // RaycastNonAlloc returns hits in no guaranteed order, so every hit is scanned
                    // for the nearest one.
                    float minDistance = float.MaxValue;
                    for (int j = 0; j < hitCount; j++) {
                        minDistance = Mathf.Min(minDistance, _raycastHits[j].distance);
                    }

                    // Example: Distance 10 and a nearest hit at 4 give 0.4.
                    _raycastDistanceKoefs[i] = Mathf.Clamp01(minDistance / Distance);
                }
            }
        }

        private void GenerateMesh() {
            // The loops below use a local i as the segment index and this.i as the vertex cursor.
            i = 0;
            t = 0;

            _colorBase = ColorBase;
            _colorFill = ColorFilled;

            center = DistanceInner;
            // These copies change only alpha: edge segments get flat semitransparent colors, and
            // interior quads fade from transparent at the inner edge to full color outside.
            Color colorBaseTransparent = _colorBase;
            colorBaseTransparent.a = 0f;
            Color colorFillTransparent = _colorFill;
            colorFillTransparent.a = 0.15f;
            Color colorBaseSemitransparent = _colorBase;
            colorBaseSemitransparent.a = 0.55f;
            Color ColorFillSemitransparent = _colorFill;
            ColorFillSemitransparent.a = 0.75f;

            // Radius of the fill boundary; for example, DistanceInner 1, Distance 5 and FillAmount
            // 0.5 give 3.
            center = Mathf.Lerp(DistanceInner, Distance, FillAmount);

            // step is the angle per segment in radians, and start is π/2 minus half the fan, which
            // centres the fan on local +Z. For example, Angle 90 with SegmentCount 16 gives step
            // π/32 and start π/4, covering 45° to 135°.
            step = Mathf.PI / SegmentCount * (Angle / 180f);
            start = Mathf.PI * (0.5f - Angle * 0.5f / 180f);
            // First pass writes the outer, unfilled band, from the boundary out to Distance.
            for (int i = 0; i < SegmentCount; i++) {
                cos0 = Mathf.Cos(start + (i + 0) * step);
                sin0 = Mathf.Sin(start + (i + 0) * step);
                cos1 = Mathf.Cos(start + (i + 1) * step);
                sin1 = Mathf.Sin(start + (i + 1) * step);

                if (RaycastObstacles) {
                    // An obstacle shortens this segment's outer radius, and the boundary is
                    // clamped to it, so the band collapses to zero width instead of reaching past
                    // the hit.
                    _distanceTransformed = Distance * _raycastDistanceKoefs[i];
                    _centerTransformed = center;
                    if (_centerTransformed > _distanceTransformed) {
                        _centerTransformed = _distanceTransformed;
                    }

                    _vertices[this.i + 0] = new Vector3(cos0 * _centerTransformed, 0, sin0 * _centerTransformed);
                    _vertices[this.i + 1] = new Vector3(cos0 * _distanceTransformed, 0, sin0 * _distanceTransformed);
                    _vertices[this.i + 2] = new Vector3(cos1 * _distanceTransformed, 0, sin1 * _distanceTransformed);
                    _vertices[this.i + 3] = new Vector3(cos1 * _centerTransformed, 0, sin1 * _centerTransformed);
                }
                else {
                    _vertices[this.i + 0] = new Vector3(cos0 * center, 0, sin0 * center);
                    _vertices[this.i + 1] = new Vector3(cos0 * Distance, 0, sin0 * Distance);
                    _vertices[this.i + 2] = new Vector3(cos1 * Distance, 0, sin1 * Distance);
                    _vertices[this.i + 3] = new Vector3(cos1 * center, 0, sin1 * center);
                }

                // Each quad spans the full 0..1 UV square, with u along the arc and v across the
                // band.
                _uv[this.i + 0] = new Vector2(0, 0);
                _uv[this.i + 1] = new Vector2(0, 1);
                _uv[this.i + 2] = new Vector2(1, 1);
                _uv[this.i + 3] = new Vector2(1, 0);

                // The two edge segments use one flat semitransparent color, which outlines the
                // sides of the fan.
                if (i == 0 || i == SegmentCount - 1) {
                    _colors[this.i + 0] = colorBaseSemitransparent;
                    _colors[this.i + 1] = colorBaseSemitransparent;
                    _colors[this.i + 2] = colorBaseSemitransparent;
                    _colors[this.i + 3] = colorBaseSemitransparent;
                }
                else {
                    _colors[this.i + 0] = colorBaseTransparent;
                    _colors[this.i + 1] = _colorBase;
                    _colors[this.i + 2] = _colorBase;
                    _colors[this.i + 3] = colorBaseTransparent;
                }

                // Two triangles per quad share the 0–2 diagonal; both passes use the same order,
                // so all faces wind alike.
                _triangles[this.t + 0] = this.i + 2;
                _triangles[this.t + 1] = this.i + 1;
                _triangles[this.t + 2] = this.i + 0;
                _triangles[this.t + 3] = this.i + 3;
                _triangles[this.t + 4] = this.i + 2;
                _triangles[this.t + 5] = this.i + 0;

                this.i += 4;
                this.t += 6;
            }

            // Second pass writes the inner, filled band from DistanceInner to the boundary,
            // continuing after the outer band in the same arrays.
            for (int i = 0; i < SegmentCount; i++) {
                cos0 = Mathf.Cos(start + (i + 0) * step);
                sin0 = Mathf.Sin(start + (i + 0) * step);
                cos1 = Mathf.Cos(start + (i + 1) * step);
                sin1 = Mathf.Sin(start + (i + 1) * step);

                if (RaycastObstacles) {
                    _distanceTransformed = Distance * _raycastDistanceKoefs[i];
                    _centerTransformed = center;
                    // Both the inner radius and the boundary are clamped to the shortened outer
                    // radius.
                    _distanceInnerTransformed = DistanceInner;
                    if (_distanceInnerTransformed > _distanceTransformed) {
                        _distanceInnerTransformed = _distanceTransformed;
                    }

                    if (_centerTransformed > _distanceTransformed) {
                        _centerTransformed = _distanceTransformed;
                    }

                    _vertices[this.i + 0] = new Vector3(cos0 * _distanceInnerTransformed, 0, sin0 * _distanceInnerTransformed);
                    _vertices[this.i + 1] = new Vector3(cos0 * _centerTransformed, 0, sin0 * _centerTransformed);
                    _vertices[this.i + 2] = new Vector3(cos1 * _centerTransformed, 0, sin1 * _centerTransformed);
                    _vertices[this.i + 3] = new Vector3(cos1 * _distanceInnerTransformed, 0, sin1 * _distanceInnerTransformed);
                }
                else {
                    _vertices[this.i + 0] = new Vector3(cos0 * DistanceInner, 0, sin0 * DistanceInner);
                    _vertices[this.i + 1] = new Vector3(cos0 * center, 0, sin0 * center);
                    _vertices[this.i + 2] = new Vector3(cos1 * center, 0, sin1 * center);
                    _vertices[this.i + 3] = new Vector3(cos1 * DistanceInner, 0, sin1 * DistanceInner);
                }

                _uv[this.i + 0] = new Vector2(0, 0);
                _uv[this.i + 1] = new Vector2(0, 1);
                _uv[this.i + 2] = new Vector2(1, 1);
                _uv[this.i + 3] = new Vector2(1, 0);

                if (i == 0 || i == SegmentCount - 1) {
                    _colors[this.i + 0] = colorFillTransparent;
                    _colors[this.i + 1] = ColorFillSemitransparent;
                    _colors[this.i + 2] = ColorFillSemitransparent;
                    _colors[this.i + 3] = colorFillTransparent;
                }
                else {
                    // Interior fill alpha scales with distance from the fan's middle. With 16
                    // segments, i 4 gives 0.5 and i 8 gives 0, so the centre line stays clear
                    // while the fill shows toward the sides.
                    float arg = Mathf.Abs(i / (float)SegmentCount - 0.5f) * 2f;
                    Color endColor = new Color(_colorFill.r, _colorFill.g, _colorFill.b, _colorFill.a * arg);
                    _colors[this.i + 0] = colorFillTransparent;
                    _colors[this.i + 1] = endColor;
                    _colors[this.i + 2] = endColor;
                    _colors[this.i + 3] = colorFillTransparent;
                }

                _triangles[this.t + 0] = this.i + 2;
                _triangles[this.t + 1] = this.i + 1;
                _triangles[this.t + 2] = this.i + 0;
                _triangles[this.t + 3] = this.i + 3;
                _triangles[this.t + 4] = this.i + 2;
                _triangles[this.t + 5] = this.i + 0;

                this.i += 4;
                this.t += 6;
            }


            // Vertices are assigned before triangles, so every index points into the new vertex
            // array; bounds are recalculated for the new shape.
            _mesh.vertices = _vertices;
            _mesh.uv = _uv;
            _mesh.colors = _colors;
            _mesh.triangles = _triangles;
            _mesh.RecalculateBounds();
            _meshFilter.mesh = _mesh;

            // Recording the inputs here keeps Update's comparison from triggering again until a
            // field changes.
            _anglePrev = Angle;
            _distancePrev = Distance;
            _distanceInnerPrev = DistanceInner;
            _fillAmountPrev = FillAmount;
            _segmentCountPrev = SegmentCount;
            _colorBasePrev = ColorBase;
            _colorFilledPrev = ColorFilled;
        }
    }
}
