using UnityEngine;
public class MagicMissile : MonoBehaviour
{
    public int damage;
    public Animator animator; //the animator component 
    public Move move; //the scripts that is used for monster movement

    [HideInInspector]
    public Crystal crystal; //the crystal that thus missile is searching for to inflict the damage to

    /// <summary>
    /// Runs on each activation, so the crystal and speed are set again whenever the deactivated
    /// missile is re-enabled.
    /// </summary>
    private void OnEnable() //set the following when monster is spawned
    {
        GameObject crystalObj = GameObject.FindGameObjectWithTag("Crystal"); //find the crystal that the missile will inflict damage to and store it in the "crystal" variable
        if(crystalObj != null) //When the crystal is in the scene
        {
            crystal = crystalObj.GetComponent<Crystal>();
        }
        animator.Play("magic_anim_idle", 0); //Play the idle animation
        move.speed = 10f; //Set the move speed of the monster
    }

    private void OnTriggerEnter2D(Collider2D other) //if the magic missile collides with something
    {
        if (other.CompareTag("Crystal")) //if the magic missile collides with the crystal
        {
            move.stopMove(); //stop the movement
            animator.Play("magic_anim_fire", 0); //Play the firing animation
            crystal.attackedByEnemy(damage); //inflict the damage to the crystal
            // Invoke looks up the method by this exact name; the delay lets the firing animation
            // play before the object is hidden.
            Invoke("deactivate", 1.4f); //disable the magic missile gameobject after 1.4 second
        }
    }

    void deactivate()
    {
        gameObject.SetActive(false); //deactivate the gameObject
    }
}
