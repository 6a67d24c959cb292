/*
 * Spawns a fire projectile at this pet's AttackPoint child and aims the projectile and a particle
 * object by the pet's facing. The first fireObjectList entry is cloned at the attack point with
 * identity rotation. Its X scale is copied from this object so it points the same way. Next, this
 * object's name (Pet_01 through Pet_01_05) and tag (Pet or PetBattle) pick one scene particle
 * object by name and give it a yaw of scale.x times 90 degrees. Last, the NewFireBullet in the
 * clone receives an angle and its owner transform.
 */
using UnityEngine;
using System.Collections.Generic;

public class NewPet_Skill_01 : MonoBehaviour {

    // 화염병.
    public GameObject[] fireObjectList;
    static private Dictionary<string, int> sx;

    public void ActionFire()
    {
        // Transform.Find with a plain name searches only direct children, so AttackPoint must sit
        // directly under this object.
        Transform trFire = this.transform.Find("AttackPoint");
        // Needs at least one element in fireObjectList; this method reads index 0 only.
        GameObject firePrefab = Instantiate(fireObjectList[0], trFire.position, Quaternion.identity) as GameObject;
	
        // An X scale of -1 mirrors the clone; Y and Z are set to 1 rather than copied.
        firePrefab.transform.localScale = new Vector3(this.transform.localScale.x, 1, 1);

        // A name outside these six cases leaves every particle rotation untouched, and the bullet
        // setup after the switch still runs.
        switch(this.name)
        {
            case "Pet_01":
                // The tag chooses between the particle name used in normal play and the one with
                // the Battle prefix; any other tag skips the rotation.
                if(this.gameObject.tag == "Pet")
                {
                    // Example: scale.x = 1 gives Euler(20, 90, 0) and scale.x = -1 gives Euler(20,
                    // -90, 0), turning the particle toward the side the pet faces with a fixed
                    // 20-degree tilt. GameObject.Find returns only active objects.
                    GameObject.Find("Pet01_Weapon_Particle").transform.localRotation = Quaternion.Euler(20,this.transform.localScale.x*90, 0f);
                }
                else if(this.gameObject.tag == "PetBattle")
                {
                    GameObject.Find("BattlePet01_Weapon_Particle").transform.localRotation = Quaternion.Euler(20,this.transform.localScale.x*90, 0f);
                }


                break;

            case "Pet_01_01":

                if(this.gameObject.tag == "Pet")
                {
                    GameObject.Find("Pet01_01_Weapon_Particle").transform.localRotation = Quaternion.Euler(20,this.transform.localScale.x*90, 0f);
                }
                else if(this.gameObject.tag == "PetBattle")
                {
                    GameObject.Find("BattlePet01_01_Weapon_Particle").transform.localRotation = Quaternion.Euler(20,this.transform.localScale.x*90, 0f);
                }
                break;

            case "Pet_01_02":

                if(this.gameObject.tag == "Pet")
                {
                    GameObject.Find("Pet01_02_Weapon_Particle").transform.localRotation = Quaternion.Euler(20,this.transform.localScale.x*90, 0f);
                }
                else if(this.gameObject.tag == "PetBattle")
                {

                    GameObject.Find("BattlePet01_02_Weapon_Particle").transform.localRotation = Quaternion.Euler(20,this.transform.localScale.x*90, 0f);
                }
                break;

            case "Pet_01_03":

                if(this.gameObject.tag == "Pet")
                {
                    GameObject.Find("Pet01_03_Weapon_Particle").transform.localRotation = Quaternion.Euler(20,this.transform.localScale.x*90, 0f);
                }
                else if(this.gameObject.tag == "PetBattle")
                {

                    GameObject.Find("BattlePet01_03_Weapon_Particle").transform.localRotation = Quaternion.Euler(20,this.transform.localScale.x*90, 0f);
                }
                break;

            case "Pet_01_04":
                if(this.gameObject.tag == "Pet")
                {
                    GameObject.Find("Pet01_04_Weapon_Particle").transform.localRotation = Quaternion.Euler(20,this.transform.localScale.x*90, 0f);
                }
                else if(this.gameObject.tag == "PetBattle")
                {

                    GameObject.Find("BattlePet01_04_Weapon_Particle").transform.localRotation = Quaternion.Euler(20,this.transform.localScale.x*90, 0f);
                }
                break;

            case "Pet_01_05":

                if(this.gameObject.tag == "Pet")
                {
                    GameObject.Find("Pet01_05_Weapon_Particle").transform.localRotation = Quaternion.Euler(20,this.transform.localScale.x*90, 0f);
                }
                else if(this.gameObject.tag == "PetBattle")
                {

                    GameObject.Find("BattlePet01_05_Weapon_Particle").transform.localRotation = Quaternion.Euler(20,this.transform.localScale.x*90, 0f);
                }
                break;


        }
        // The angle is -20 times scale.x, so -20 when scale.x is 1 and 20 when it is -1.
        // GetComponentInChildren looks at the clone itself and then its children.
        firePrefab.GetComponentInChildren<NewFireBullet>().angle = this.transform.localScale.x * -20.0f;
        // Hands the bullet this pet's transform as its owner.
        firePrefab.GetComponentInChildren<NewFireBullet>().ownwer = this.transform;

    }

}
