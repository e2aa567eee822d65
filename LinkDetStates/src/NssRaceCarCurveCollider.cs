/*
 * Keeps a car's sideways position on the track between the lane borders, treating the car as a box
 * of mBoundSize whose lane-axis extent grows with its angle while drifting. Each frame the caller
 * fills mInput and calls Update. Update adds the frame's lane delta to the current lane position
 * and tests it against the allowed range. It writes the corrected position, border distances and
 * hit side to mOutData. On a hit it also builds a collision record, including a world-space
 * contact point, and passes it to every non-null handler in mInput.mCollisionProc.
 */
using UnityEngine;
using System.Collections.Generic;

public class NssRaceCarCurveCollider {
	public Params mInput = new Params();
	public OutData mOutData = new OutData();
	
	/// <summary>
	/// Increases by one on each frame that hits a border and is copied into the collision record,
	/// so handlers can tell separate hits apart.
	/// </summary>
	private ulong mCollStamp;
	/// <summary>
	/// One record is reused for every hit, so each handler receives the same object with its fields
	/// overwritten.
	/// </summary>
	private DriftVehicleCollisionInfo mCollInfo = new DriftVehicleCollisionInfo();

	private float mNewLaneMove;
	private float mBegLaneMove;
	private float mLaneMoveLerpVel = 0.0f;
	private bool mNeedLerping;

	public class Params {
		public Vector3 mBoundCenter = Vector3.zero;
		public Vector3 mBoundSize = Vector3.zero;
		public Vector3 mCarForward = Vector3.forward;
		public Transform mCarTransform = null;
		public Vector3 mCurveDir = Vector3.forward;
		public Vector3 mCurveRight = Vector3.right;
		public float mLaneMin = 0f, mLaneMax = 0f;
		public float mCurrLaneMove = 0f;
		public float mDeltaMoveOnLane = 0f;
		public List<DriftVehicleCollideProc> mCollisionProc = new List<DriftVehicleCollideProc>();
		public bool mIsDrifting = false;
		public VehicleSteerDir mDriftDir = VehicleSteerDir.None;
		public float mOffsetSpeed = 0f;
	};

	public class OutData {
		public bool mIsCollideBound;
		public float mFixedLaneMove;
		public float mDist2MinBorder, mDist2MaxBorder;
		public NssCurveBoundCollDir mCollDir = NssCurveBoundCollDir.None;
		public NssCurveBoundCollType mCollType = NssCurveBoundCollType.None;
		public Vector3 mCollPosLocal = Vector3.zero;
	};

	public void Update(float deltaTime) {
		// Half the box width, used as the margin on each side when the car is not drifting.
		float halfSize = mInput.mBoundSize.x * 0.5f;

		float originLaneMin = mInput.mLaneMin;
		float originLaneMax = mInput.mLaneMax;
		float fixedLaneMin = mInput.mLaneMin;
		float fixedLaneMax = mInput.mLaneMax;
		// Proposed lane position for this frame, before any clamping.
		float laneMove = mInput.mCurrLaneMove + mInput.mDeltaMoveOnLane;

		bool fixedLaneMove = false;
		// 修正边界盒子
		if (mInput.mIsDrifting) {
			// 确定漂移朝向
			bool useDriftDir = true;
			// Picks which way along the curve's right axis the car points, so the angle below is
			// measured against +mCurveRight or -mCurveRight.
			float forwardSign = NssTools.CalcuDirDotSign(mInput.mCarForward, mInput.mCurveRight);
			if (forwardSign < 0) {
				useDriftDir = false;
			}

			Vector3 vCarForward = Vector3.right;
			if(useDriftDir == false) {
				vCarForward = mInput.mCurveRight * -1f;
			}
			else {
				vCarForward = mInput.mCurveRight;
			}

			// For example, 0 degrees means the car's nose points straight across the lane, and 90
			// means the car lies along the curve.
			float driftDirXAngle = Vector3.Angle(mInput.mCarForward, vCarForward);

			float length = mInput.mBoundSize.z * 0.5f;
			float width = mInput.mBoundSize.x * 0.5f;


			// The box is offset by mBoundCenter.z, so the front and rear reach different distances
			// from the pivot: half length plus the offset in front, half length minus it behind.
			float len2zForwardMax = length + mInput.mBoundCenter.z;
			float len2zForwardMin = length - mInput.mBoundCenter.z;
			float motorCosFactor = Mathf.Cos(Mathf.Deg2Rad * driftDirXAngle);
			float motorSinFactor = Mathf.Sin(Mathf.Deg2Rad * driftDirXAngle);
			motorCosFactor = Mathf.Abs(motorCosFactor);
			motorSinFactor = Mathf.Abs(motorSinFactor);

			// Projected half-extents of the rotated box on the lane axis. Example: half length 2,
			// center.z 0.5, half width 1 and an angle of 0 give 2.5 at the front and 1.5 at the
			// rear; at 90 degrees both become 1.
			float centerAsYlen2lane = motorCosFactor * len2zForwardMax + motorSinFactor * width;
			float deltaCenterAsYlen2lane = motorCosFactor * len2zForwardMin + motorSinFactor * width;
			// When the car faces -mCurveRight, the min limit is pulled in by the front extent and
			// the max limit by the rear extent; otherwise the two are swapped.
			if (useDriftDir == false) {
				originLaneMin = fixedLaneMin + centerAsYlen2lane;
				originLaneMax = fixedLaneMax - deltaCenterAsYlen2lane;
			}
			else {
				originLaneMin = fixedLaneMin + deltaCenterAsYlen2lane;
				originLaneMax = fixedLaneMax - centerAsYlen2lane;
			}

			// The plain half-width range is used as the position to snap back to while drifting.
			float boundaryLaneMin = mInput.mLaneMin + halfSize;
			float boundaryLaneMax = mInput.mLaneMax - halfSize;

			// While drifting, a hit inside the rotated limits leaves laneMove unchanged unless it
			// is also past the plain half-width limit, so a collision can be reported without
			// moving the car.
			fixedLaneMin = laneMove;
			if (laneMove < boundaryLaneMin) {
				fixedLaneMin = boundaryLaneMin;
			}

			fixedLaneMax = laneMove;
			if (laneMove > boundaryLaneMax) {
				fixedLaneMax = boundaryLaneMax;
			}
			
		}
		else {
			// Example: borders -5 and 5 with a box width of 2 give an allowed range of -4 to 4,
			// and a proposed position of -4.3 is snapped to -4.
			originLaneMin = mInput.mLaneMin + halfSize;
			originLaneMax = mInput.mLaneMax - halfSize;
			fixedLaneMin = originLaneMin;
			fixedLaneMax = originLaneMax;
		}

		if (laneMove < originLaneMin) {
			laneMove = fixedLaneMin;
			fixedLaneMove = true;
			mOutData.mCollType = NssCurveBoundCollType.CollMin;
			mCollInfo.mBorderCollDir = NssCurveBoundCollDir.BorderL;
		}
		// The distance is taken after clamping, so after a hit on this side it is zero or
		// positive.
		mOutData.mDist2MinBorder = laneMove - originLaneMin;

		if (laneMove > originLaneMax) {
			laneMove = fixedLaneMax;
			fixedLaneMove = true;
			mOutData.mCollType = NssCurveBoundCollType.CollMax;
			mCollInfo.mBorderCollDir = NssCurveBoundCollDir.BorderR;
		}
		mOutData.mDist2MaxBorder = originLaneMax - laneMove;
		
		Vector3 vLocal = Vector3.zero;
		if (fixedLaneMove && mInput.mCarTransform != null) {
			// The contact point sits on the box's left or right face, a quarter of the box length
			// forward of its center, in the car's local space.
			Vector3 vMinBorderLocal = mInput.mBoundCenter - Vector3.right * mInput.mBoundSize.x * 0.5f + Vector3.forward * mInput.mBoundSize.z * 0.25f;
			Vector3 vMaxBorderLocal = mInput.mBoundCenter + Vector3.right * mInput.mBoundSize.x * 0.5f + Vector3.forward * mInput.mBoundSize.z * 0.25f;
			if (mCollInfo.mBorderCollDir == NssCurveBoundCollDir.BorderL) {
				mOutData.mCollPosLocal = vMinBorderLocal;
			}
			if (mCollInfo.mBorderCollDir == NssCurveBoundCollDir.BorderR) {
				mOutData.mCollPosLocal = vMaxBorderLocal;
			}
			
			// Needs the car transform; without one, no contact point is computed and mCollPos
			// keeps its earlier value.
			mCollInfo.mCollPos = mInput.mCarTransform.TransformPoint(mOutData.mCollPosLocal);
		}

		mOutData.mIsCollideBound = fixedLaneMove;
		mOutData.mFixedLaneMove = laneMove;

		mOutData.mCollDir = mCollInfo.mBorderCollDir;

		// Handlers run only on frames that hit a border, after all output fields are written, so
		// they can read mOutData.
		if (fixedLaneMove) {
			mCollStamp++;
			mCollInfo.mType = DriftVehicleCollisionType.Collide_Bound;
			mCollInfo.mBoundCollType = mOutData.mCollType;
			mCollInfo.mCollStamp = mCollStamp;
			mCollInfo.mRelativeSpeed = mInput.mOffsetSpeed;
			mCollInfo.mIsDrifting = mInput.mIsDrifting;

			foreach (var it in mInput.mCollisionProc) {
				if (it == null) {
					continue;
				}
				it.Invoke(mCollInfo);
			}
		}
	}

	public void DrawDebug() {
	}
}
