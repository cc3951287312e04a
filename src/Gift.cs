/*
 * Animates a dropped item pickup. After init, it rises and grows for 0.3 seconds, then shrinks
 * back to its base size while falling or homing on the player. It is destroyed when it touches the
 * player's body or falls below y -7. Objects never passed to init stay still.
 */
using UnityEngine;

public class Gift : MonoBehaviour {

	public GameManager.Item item;
	
	private bool isInMagic = false;
	
	public int rote = 30;
	
	private float speed = 5f;
	private float time = 0.3f;

	// star
	private float starScale = 0.4f;
	// gift
	private float scale = 1f;

	public bool isPreview = true;

	// Use this for initialization
	void Start () {
		this.tag = "gift";
	}

	/// <summary>
	/// Clearing isPreview starts the animation in Update.
	/// </summary>
	public void init(GameManager.Item item) {
		this.item = item;

		this.isPreview = false;
	}
	
	// Update is called once per frame
	void Update () {
		if (GameManager.getInstance().timeStop) {
			return;
		}
		if (this.isPreview) {
			return;
		}
		// Counts down the rise phase. Afterward time keeps going negative, which only keeps the
		// second branch selected.
		time -= Time.deltaTime;
		
		if (time > 0) {
			// Soccer items grow from 0.4 at 2 units per second, others from 1 at half a unit per
			// second. After 0.3 seconds, that gives about 1.0 and 1.15.
			if (this.item.type != GameManager.Item.TYPE_SOCCER) {
								this.transform.Translate (new Vector3 (0, this.speed * Time.deltaTime, 0));
								this.scale += Time.deltaTime / 2f;
								this.transform.localScale = new Vector3 (this.scale, this.scale, this.scale);
						} else {
				transform.Translate (new Vector3 (0, this.speed * Time.deltaTime, 0));
				this.starScale += Time.deltaTime * 2f;
				
				this.transform.localScale = new Vector3 (this.starScale, this.starScale, this.starScale);
			}
		}else {
			if (this.item.type != GameManager.Item.TYPE_SOCCER) {
				// Shrinks by one unit per second and clamps at the base size: 1 for items, 0.4 for
				// soccer.
				if (this.scale > 1f) {
					this.scale -= Time.deltaTime;
					if (this.scale < 1f) {
						this.scale = 1f;
					}
					this.transform.localScale = new Vector3 (this.scale, this.scale, this.scale);
				}
			} else {
				if (this.starScale > 0.4) {
					this.starScale -= Time.deltaTime ;
					if (this.starScale < 0.4) {
						this.starScale = 0.4f;
					}
					this.transform.localScale = new Vector3 (this.starScale, this.starScale, this.starScale);
				}
			}
			
			PlayerControl player = GameManager.getInstance().playerControl;
			// Once the pickup enters the magic trigger it keeps homing even after magic ends.
			// Homing speed is three times the fall speed, 15 units per second.
			if (player != null && ((player.isMagic>0 && !player.outOfcontrol) || this.isInMagic)) {
				
				Vector2 vel = PlaneUtil.moveToTarget (this.transform.position, player.transform.position, this.speed * 3);
				
				transform.Translate (new Vector3 (vel.x * Time.deltaTime, vel.y * Time.deltaTime, 0));

			}else {
				transform.Translate (new Vector3 (0, -1 * this.speed * Time.deltaTime, 0));
			}
			
			if(transform.position.y < -7f) {
				Destroy(this.gameObject);
			}
		}
	}
	/// <summary>
	/// A collider tagged "body" removes the pickup, while one tagged "magic" only turns on homing.
	/// </summary>
	void OnTriggerEnter(Collider other) {
		if (other.tag.CompareTo ("body") == 0) {
			Destroy (this.gameObject);

		} else if (other.tag.CompareTo("magic") == 0) {
			this.isInMagic = true;
		}
	}

}
