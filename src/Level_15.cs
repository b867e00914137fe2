/*
 * Two-sided level: winning requires the human alive, the Enemy gone and the time over. Failing
 * happens as soon as the human is gone, or when time runs out with the Enemy still present.
 * Collisions are matched by object name. The human dies on touching Line or Enemy tags. The Enemy
 * dies on touching a Line and also switches the direct child gunzi to a Dynamic body, so that
 * child must exist under the level.
 */
using UnityEngine;

public class Level_15 : LevelBase
{
    public override bool CheckWin()
    {
        if(GetObject("human")!=null && GetObject("Enemy") == null && isTimeOver)
        {
            return true;
        }
        return false;
    }

    public override bool CheckFailed()
    {
        if (GetObject("human") == null || (GetObject("Enemy") != null && isTimeOver))
        {
            return true;
        }
        return false;
    }

    public override void ObjectCollideEvent(GameObject selfObject, GameObject targetObject)
    {
        base.ObjectCollideEvent(selfObject, targetObject);
        switch (selfObject.name)
        {
            case "human":
                if (targetObject.tag == "Line" || targetObject.tag == "Enemy")
                {
                    selfObject.GetComponent<EventObjectBase>().Dead();
                }
                break;
            case "Enemy":
                if (targetObject.tag == "Line")
                {
                    selfObject.GetComponent<EventObjectBase>().Dead();
                    transform.Find("gunzi").GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Dynamic;
                }
                break;
        }
    }
}
