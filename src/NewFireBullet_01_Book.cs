/*
 * Moves an enemy bullet aimed at the player. Start takes the player as target, aiming one unit
 * above its position, sets the speed and schedules removal after lifeTime. FixedUpdateOther then
 * sets the Rigidbody2D velocity by fire type, steering only during the first homingTime seconds,
 * and grows speed and scale.
 */
using UnityEngine;

public class NewFireBullet_01_Book : NewFireBullet_Book
{
	public NewFireBullet_01_Book ()
	{
	}

	public override void Start ()
	{
		// Without an owner, Start sets nothing up, not even the timed removal.
		if (!ownwer) {
			return;
		}
        
		targetObject = NewPlayerController_Book.GetGameObject ();
		posTarget = targetObject.transform.position + new Vector3 (0, 1.0f, 0);
        
		switch (fireType) {
		case NEWFIREBULLET_Book.ANGLE:
			speed = speedV;
			break;
		case NEWFIREBULLET_Book.HOMING:
			speed = speedV;
			homingRotate = Quaternion.LookRotation (posTarget - transform.position);
			break;
		case NEWFIREBULLET_Book.HOMING_Z:
			speed = speedV;
			break;
		}
		fireTime = Time.fixedTime;
		homingAngle = angle;
		attackEnabled = true;
        
		Destroy (this.gameObject, lifeTime);
	}

	public override void FixedUpdateOther ()
	{
      bool isHoming = Time.fixedTime - fireTime < homingTime;
		if (isHoming) {
			// A target destroyed during homing also removes the bullet.
			if (targetObject == null) {
				Destroy (this.gameObject);
				return;
			}
			posTarget = targetObject.transform.position + new Vector3 (0, 1.0f, 0);
		}
        
		switch (fireType) {
		case NEWFIREBULLET_Book.ANGLE:
          // The angle is in degrees, so 90 sends the bullet straight up at speed.
          GetComponent<Rigidbody2D>().velocity = Quaternion.Euler (0, 0, angle) * new Vector3 (speed, 0, 0);
			break;

		case NEWFIREBULLET_Book.HOMING:
			if (isHoming) {
              homingRotate = Quaternion.LookRotation (posTarget - transform.position);
			}
			Vector3 direction = homingRotate * Vector3.forward * speed;
			// A nonzero angle turns the whole homing direction, offsetting the aim.
			Vector3 velocity = Quaternion.Euler (0, 0, angle) * direction;
          GetComponent<Rigidbody2D>().velocity = velocity;
			break;

		case NEWFIREBULLET_Book.HOMING_Z:
			if (isHoming) {
              float angleToTarget = Mathf.Atan2(posTarget.y - transform.position.y, posTarget.x - transform.position.x) * Mathf.Rad2Deg;
              float angleDelta = Mathf.DeltaAngle(angleToTarget, homingAngle);
				float threshold = homingAngleV * Time.fixedDeltaTime;
              // The heading turns at most homingAngleV * dt degrees per step, e.g. 90 * 0.02 =
              // 1.8; a gap smaller than that is left uncorrected.
              if (Mathf.Abs(angleDelta) >= threshold) {
                homingAngle += angleDelta < 0 ? threshold : -threshold;
				}
				// The turn rate itself grows by homingAngleA per second.
				homingAngleV += homingAngleA * Time.fixedDeltaTime;
              homingRotate = Quaternion.Euler(0, 0, homingAngle);
			}
          GetComponent<Rigidbody2D>().velocity = homingRotate * Vector3.right * speed;
			break;
		}
		speed += speedA * Time.fixedDeltaTime;
		// Scale grows by bulletScaleV each step, not scaled by time.
		transform.localScale += bulletScaleV;
		bulletScaleV += bulletScaleA * Time.fixedDeltaTime;
	}

}
