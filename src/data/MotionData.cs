using java.lang;

namespace data
{
	// The postures of one motion: [posture] = {speed, frame, frame...}; no frames = no such posture.
	public class MotionData
	{
		public int[] motionSpeed_;
		public int[] motionMaxFrame_;
		public int[][] motionFrames_;

		public MotionData(int[][] postures)
		{
			motionSpeed_ = new int[postures.Length];
			motionMaxFrame_ = new int[postures.Length];
			motionFrames_ = new int[postures.Length][];
			for (int i = 0; i < postures.Length; i++) {
				motionSpeed_[i] = postures[i][0];
				motionMaxFrame_[i] = postures[i].Length - 1;
				motionFrames_[i] = new int[postures[i].Length - 1];
				JSystem.Arraycopy(postures[i], 1, motionFrames_[i], 0, motionFrames_[i].Length);
			}
		}
	}
}
