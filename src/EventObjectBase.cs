/*
 * Makes a level object report its physics contacts to the enclosing LevelBase and, when the level
 * starts, activate its own Rigidbody2D. In Start it caches the parent level and the body. With
 * isAddForce set, it turns the child named TargetObj into a unit direction and then destroys that
 * child. StartEvent, called from LevelBase once drawing ends, switches the body to Dynamic and
 * pushes it along that direction scaled by Force. Collisions and trigger entries are forwarded to
 * the level, which decides outcomes and may call Dead.
 */
using UnityEngine;

public class EventObjectBase : MonoBehaviour
{
    private LevelBase level;

    private Transform targetObj;

    private Rigidbody2D rigidbody2D;

    public bool isAddForce;

    public bool playDeadAnim;

    public float Force;

    private Vector2 dir;

    // Start is called before the first frame update
    void Start()
    {
        level = GetComponentInParent<LevelBase>();
        rigidbody2D = gameObject.GetComponent<Rigidbody2D>();
        if(isAddForce)
        {
            targetObj = transform.Find("TargetObj");
            if (targetObj != null)
            {
                targetObj.parent = transform.parent;
                dir = (targetObj.position - transform.position).normalized;
                Destroy(targetObj.gameObject);
            }
            else
            {
                Debug.Log("未添加TargetObj");
            }
        }
    }

    public void StartEvent()
    {
        if(rigidbody2D!=null) 
        {
            rigidbody2D.bodyType = RigidbodyType2D.Dynamic;
            if(isAddForce)
            {
                rigidbody2D.AddForce(dir * Force);
            }
        }
    }

    /// <summary>
    /// 碰撞
    /// </summary>
    private void OnCollisionEnter2D(Collision2D collision)
    {
        level.ObjectCollideEvent(gameObject, collision.gameObject);
    }

    /// <summary>
    /// 触发器
    /// </summary>
    private void OnTriggerEnter2D(Collider2D collision)
    {
        level.ObjectTriggerEvent(gameObject, collision.gameObject);
    }

    /// <summary>
    /// 死亡
    /// </summary>
    public void Dead()
    {
        if(playDeadAnim) 
        {
            GameObject deadAnimObj = BaseManager<ResMgr>.Instence.Load<GameObject>("LevelObj/deadAnimObj");
            deadAnimObj.transform.position = transform.position;
        }
        Destroy(gameObject);
    }
}
