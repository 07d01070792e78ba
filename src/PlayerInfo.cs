/// <summary>
/// The player's saved flags and best score, each created on first access.
/// </summary>
public class PlayerInfo
{
	private static SuperInt IS_RATE_, IS_FACE_, SCORE_BEST_;

	public static SuperInt IS_RATE {
		get {
			if (IS_RATE_ == null)
				IS_RATE_ = new SuperInt(0, "is_rate");
			return IS_RATE_;
		}
	}
	public static SuperInt IS_FACE {
		get {
			if (IS_FACE_ == null)
				IS_FACE_ = new SuperInt(0, "is_face");
			return IS_FACE_;
		}
	}
	public static SuperInt SCORE_BEST {
		get {
			if (SCORE_BEST_ == null)
				SCORE_BEST_ = new SuperInt(0, "score_best");
			return SCORE_BEST_;
		}
	}
}
