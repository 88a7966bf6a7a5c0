/*
 * Holds pitch dimensions and builds the collision planes used for the ball. `initPitchCollision`
 * takes the width and length from `MatchUtil.FieldSize` and lays the pitch along z, with one end
 * line at z = 0 and the other at z = `pitchLength`. At each end it adds wall segments beside and
 * above the goal mouth, then a side, top and back net plane for the goal box behind that line.
 * Walls use 0.3 attenuation and nets 0.1. Each call replaces `pitchCollision` with a new list, so
 * it must run before the list is read.
 */
using UnityEngine;
using System.Collections.Generic;

namespace RennoTro
{
	public class MatchContextData : Singleton<MatchContextData>
	{
		//球门宽度
		private int GOAL_WIDTH = 6;
		//球门高度
		private int GOAL_HEIGHT = 2;
		//球场宽度
		private int pitchWidth = 30;
		//球场长度
		private int pitchLength = 50;
		//球场高度
		private int pitchHeight = 100;
		//墙壁的反弹系数
		private float wallAttenuation = 0.3f;
		//球网的反弹系数
		private float goalNetAttenuation = 0.1f;
		//球门宽度
		private float NET_WIDTH = 7.32f;
		
		public List<CollisionPlane> pitchCollision;

        public MatchContextData()
		{
		}
		//初始化球场碰撞列表。一共14条碰撞，两端墙体各3条，两个球门的球网各4条碰撞。
		public void initPitchCollision()
		{
			pitchCollision = new List<CollisionPlane>();
			// The defaults are overwritten here, truncated to `int`, so a field size of 30.6 gives
			// 30.
			pitchWidth = (int)MatchUtil.FieldSize.x;
			pitchLength = (int)MatchUtil.FieldSize.y;
			float goalWidth = NET_WIDTH;
			// The goal sizes used below come from these locals, not from the `GOAL_` fields.
			float goalHeight = 2.44f;
			float goalDepth = 2.28f;
			
			float halfPitchWidth = pitchWidth * 0.5f;
			float halfPitchLength = pitchLength * 0.5f;
			float halfPitchHeight = pitchHeight * 0.5f;

			float halfGoalWidth = goalWidth * 0.5f;
			float halfGoalHeight = goalHeight * 0.5f;
			float halfGoalDepth = goalDepth * 0.5f;

			/************** 0，左墙 ****************/
			Vector3 planeCenter = new Vector3((pitchWidth - goalWidth) * 0.25f, halfPitchHeight, 0);
			// The left segment spans x from 0 to the goal post. With width 30, it is 15 − 3.66 =
			// 11.34 wide and centred at (30 − 7.32) × 0.25 = 5.67.
			pitchCollision.Add(new CollisionPlane(planeCenter, ECollisionPlaneDir.ECollisionPlaneDir_XY, halfPitchWidth - halfGoalWidth, pitchHeight, wallAttenuation));
			
			// This mirrors the left segment: 30 − 5.67 = 24.33, with the same width.
			planeCenter = new Vector3(pitchWidth - (pitchWidth - goalWidth) * 0.25f, halfPitchHeight, 0);
			pitchCollision.Add(new CollisionPlane(planeCenter, ECollisionPlaneDir.ECollisionPlaneDir_XY, halfPitchWidth - halfGoalWidth, pitchHeight, wallAttenuation));
			
			// This plane fills the space above the goal mouth. With height 100 it is 97.56 tall
			// and centred at y = 50 + 1.22 = 51.22, so it spans y from 2.44 to 100.
			planeCenter = new Vector3(halfPitchWidth, halfPitchHeight + goalHeight * 0.5f, 0);
			pitchCollision.Add(new CollisionPlane(planeCenter, ECollisionPlaneDir.ECollisionPlaneDir_XY, goalWidth, pitchHeight - goalHeight, wallAttenuation));

			// These are the same three wall planes at the far end line, using `NXY` instead of
			// `XY`.
			planeCenter = new Vector3((pitchWidth - goalWidth) * 0.25f, halfPitchHeight, pitchLength);
			pitchCollision.Add(new CollisionPlane(planeCenter, ECollisionPlaneDir.ECollisionPlaneDir_NXY, halfPitchWidth - halfGoalWidth, pitchHeight, wallAttenuation));
			
			planeCenter = new Vector3(pitchWidth - (pitchWidth - goalWidth) * 0.25f, halfPitchHeight, pitchLength);
			pitchCollision.Add(new CollisionPlane(planeCenter, ECollisionPlaneDir.ECollisionPlaneDir_NXY, halfPitchWidth - halfGoalWidth, pitchHeight, wallAttenuation));
			
			planeCenter = new Vector3(halfPitchWidth, halfPitchHeight + goalHeight * 0.5f, pitchLength);
			pitchCollision.Add(new CollisionPlane(planeCenter, ECollisionPlaneDir.ECollisionPlaneDir_NXY, goalWidth, pitchHeight - goalHeight, wallAttenuation));

			
			/************** 6，门框碰撞 ****************/
			planeCenter = new Vector3(halfPitchWidth + halfGoalWidth, halfGoalHeight, -halfGoalDepth);
			// The goal at z = 0 extends back into negative z. Its side planes stand at the two
			// posts, centred at z = −1.14, and are 2.44 tall and 2.28 deep.
			pitchCollision.Add(new CollisionPlane(planeCenter, ECollisionPlaneDir.ECollisionPlaneDir_NYZ, goalHeight , goalDepth, goalNetAttenuation));
			
			planeCenter = new Vector3(halfPitchWidth - halfGoalWidth, halfGoalHeight, -halfGoalDepth);
			// The left side uses `YZ` where the right side used `NYZ`.
			pitchCollision.Add(new CollisionPlane(planeCenter, ECollisionPlaneDir.ECollisionPlaneDir_YZ, goalHeight , goalDepth, goalNetAttenuation));
			
			// The top net sits at crossbar height, y = 2.44.
			planeCenter = new Vector3(halfPitchWidth, goalHeight, -halfGoalDepth);
			pitchCollision.Add(new CollisionPlane(planeCenter, ECollisionPlaneDir.ECollisionPlaneDir_NXZ, goalWidth, goalDepth, goalNetAttenuation));
			
			// The back net sits the full depth behind the line, at z = −2.28.
			planeCenter = new Vector3(halfPitchWidth, halfGoalHeight, -goalDepth);																		
			pitchCollision.Add(new CollisionPlane(planeCenter, ECollisionPlaneDir.ECollisionPlaneDir_XY, goalWidth, goalHeight, goalNetAttenuation));

			/************** 10，门框碰撞 ****************/
			planeCenter = new Vector3(halfPitchWidth + halfGoalWidth, halfGoalHeight, pitchLength + halfGoalDepth);
			// The far goal mirrors the near one, extending beyond `pitchLength` instead of below
			// 0.
			pitchCollision.Add(new CollisionPlane(planeCenter, ECollisionPlaneDir.ECollisionPlaneDir_NYZ, goalHeight, goalDepth, goalNetAttenuation));
			
			planeCenter = new Vector3(halfPitchWidth - halfGoalWidth, halfGoalHeight, pitchLength + halfGoalDepth);
			pitchCollision.Add(new CollisionPlane(planeCenter, ECollisionPlaneDir.ECollisionPlaneDir_YZ, goalHeight, goalDepth, goalNetAttenuation));
			
			planeCenter = new Vector3(halfPitchWidth, goalHeight, pitchLength + halfGoalDepth);
			pitchCollision.Add(new CollisionPlane(planeCenter, ECollisionPlaneDir.ECollisionPlaneDir_NXZ, goalWidth, goalDepth, goalNetAttenuation));
			
			planeCenter = new Vector3(halfPitchWidth, halfGoalHeight, pitchLength + goalDepth);
			// The far back net sits at `pitchLength` + 2.28 and uses `NXY`, where the near back
			// net used `XY`.
			pitchCollision.Add(new CollisionPlane(planeCenter, ECollisionPlaneDir.ECollisionPlaneDir_NXY, goalWidth, goalHeight, goalNetAttenuation));
		}
		
	}
}
