using UnityEngine;

/// <summary>
/// Player one's planet, on the left. During a round it spins counterclockwise, faster as the round
/// goes on, and sends obstacles from its bottom, so that the spin brings them to the runner from
/// the right.
/// </summary>
public class BarrelP1 : MonoBehaviour {

	// The obstacles under Resources/PrefabsObstacle, by the names that Player2IA knows.
	private static readonly string[] OBSTACLES = {"SmallBox", "LongBox", "BigBox", "BoxCoins", "ItemBox", "UpDownBox", "UpBoxCoins", "towerbox", "coinx4up", "PikeBoxUp", "PkieBox", "Health", "Shield"};
	// Degrees of spin between two obstacles, so an obstacle comes back to the bottom after six.
	private const float OBSTACLE_ANGLE = 60f;
	// Seconds between two rises of the speed, each by SPEED_STEP degrees a second.
	private const float SPEED_UP_TIME = 20f;
	private const int SPEED_STEP = 15;

	public float speed;
	private bool playing;
	private bool stopped;
	private float spin;
	private float nextSpeedUp;

	public void Begins () {
		speed = Constants.LOW_SPEED;
		nextSpeedUp = Time.time + SPEED_UP_TIME;
		spin = 0;
		stopped = false;
		playing = true;
	}

	void Update () {
		if (playing && !stopped) {
			transform.Rotate (Vector3.forward * Time.deltaTime * speed * Direction ());
			spin += Time.deltaTime * speed;
			if (spin >= OBSTACLE_ANGLE) {
				spin -= OBSTACLE_ANGLE;
				SendObstacle ();
			}
			if (speed < Constants.FAST_SPEED && Time.time >= nextSpeedUp) {
				speed += SPEED_STEP;
				nextSpeedUp = Time.time + SPEED_UP_TIME;
				PlaySpeedSound ();
			}
		}
	}

	private void SendObstacle () {
		// An obstacle back at the bottom has gone a whole turn unmet and makes room for the new one.
		foreach (Transform child in transform) {
			Vector3 offset = child.position - transform.position;
			if (offset.y < 0 && Mathf.Abs (offset.x) < -offset.y / 2) {
				Destroy (child.gameObject);
			}
		}
		GameObject prefab = (GameObject)Resources.Load ("PrefabsObstacle/" + OBSTACLES [Random.Range (0, OBSTACLES.Length)]);
		// The obstacle stands upside down on the surface at the bottom, half a turn away from the
		// runner, so that it stands upright when the spin brings it to the top.
		float height = (collider2D.bounds.size.y + prefab.collider2D.bounds.size.y) / 2;
		GameObject obstacle = (GameObject)Instantiate (prefab, transform.position - new Vector3 (0, height, 0), Quaternion.Euler (0, 0, 180));
		obstacle.transform.parent = transform;
	}

	// The ice item: the planet stops, and MovePlanet lets it go on at the speed it had.
	public void StopPlanet () {
		stopped = true;
	}

	public void MovePlanet () {
		stopped = false;
	}

	// The round is over: every obstacle goes and no more are sent.
	public void removeAll () {
		playing = false;
		foreach (Transform child in transform) {
			Destroy (child.gameObject);
		}
	}

	protected virtual float Direction () {
		return 1;
	}

	protected virtual void PlaySpeedSound () {
		ManagerAudio.instance.PlaySpeedPlanetPlayerOne ();
	}
}
