using UnityEngine;
using DG.Tweening;

public class NewFireBullet_01 : NewFireBullet {
	// Use this for initialization
	public override void Start () {
        // Without an owner, Start stops here, with no target, no attackEnabled and no timed
        // Destroy.
        if (!ownwer) return;

		targetObject = NewPlayerController.GetGameObject();
		// The bullet aims one unit above the player's pivot.
		posTarget = targetObject.transform.position + new Vector3(0,1,0);

		//발사 각도 설정
		switch( fireType )
		{
			case NEWFIREBULLET.ANGLE:
				speed = speedV;
				break;
			case NEWFIREBULLET.HOMING:	//유도탄
				speed = speedV;
				homingRotate = Quaternion.LookRotation(posTarget - transform.position);
				break;
			case NEWFIREBULLET.HOMING_Z:	//z축 유도탄
				speed = speedV;
				break;
		}

		// The homing window is measured from this time.
		fireTime = Time.fixedTime;
		homingAngle = angle;
		attackEnabled = true;
		Destroy(gameObject, lifeTime);

	}

	//자유로운 발사체 조정
	public override void FixedUpdateOther () {

		// After homingTime seconds, posTarget and homingRotate keep their last values, so the
		// bullet flies on in a straight line.
		bool homing = Time.fixedTime - fireTime < homingTime;
		if( homing )
		{
			// If the player is gone while homing, the bullet is removed.
			if(!targetObject)
			{
				Destroy(gameObject);
                return;
			}

			posTarget = targetObject.transform.position + new Vector3(0,1,0);
		}

		switch( fireType )
		{
			case NEWFIREBULLET.ANGLE:	//각도 발사체
				GetComponent<Rigidbody2D>().velocity = (Quaternion.Euler(0, 0, angle) * new Vector3(speed, 0, 0));
				break;
			case NEWFIREBULLET.HOMING:	//유도탄
				if(homing)
				{
					homingRotate = Quaternion.LookRotation(posTarget - transform.position);
				}

				Vector3 direction = homingRotate * Vector3.forward * speed;
				Vector3 velocity = Quaternion.Euler(0, 0, angle) * direction;
				GetComponent<Rigidbody2D>().velocity = velocity;
				break;
			case NEWFIREBULLET.HOMING_Z:	//z축 유도탄
				if(homing)
				{
					float angleToTarget = Mathf.Atan2( posTarget.y - transform.position.y, posTarget.x - transform.position.x ) * Mathf.Rad2Deg;
					// angleDelta is the signed shortest gap, from -180 to 180. With homingAngleV 90 and a
					// step of 0.02 s, the bullet turns 1.8° per step. A gap smaller than the step
					// is left as it is.
					float angleDelta = Mathf.DeltaAngle(angleToTarget ,homingAngle);

					float homingAngleValue = homingAngleV * Time.fixedDeltaTime;
					if(Mathf.Abs(angleDelta) >= homingAngleValue)
					{
						homingAngle += angleDelta < 0 ? homingAngleValue : -homingAngleValue;
					}

					// The turn rate rises by homingAngleA every second, so late turns are sharper.
					homingAngleV += homingAngleA * Time.fixedDeltaTime;
					homingRotate = Quaternion.Euler(0, 0, homingAngle);
				}
				GetComponent<Rigidbody2D>().velocity = (homingRotate* Vector3.right* speed);
				break;

		}

		//가속	
		speed 		 += speedA*Time.fixedDeltaTime;
	
		//총알 확대
		transform.localScale += bulletScaleV;
		// The growth per step itself rises, so the bullet's scale speeds up over time.
		bulletScaleV += bulletScaleA * Time.fixedDeltaTime;
	}
}
