/*
 * Lets the player draw one freehand line per turn by dragging anywhere that no CantDraw object
 * covers. While the mouse is held, Update raycasts each frame to set isHitDrawPanel. The drag
 * handlers then start a line, append the mouse's world position as a point on each drag event, and
 * finish the line when the drag ends or leaves that area. Finishing turns the points into a
 * PolygonCollider2D outline, adds a Rigidbody2D so the line becomes a physics body, clears canDraw
 * and sends PLATER_DRAW_OVER. A drag can only start while canDraw is set and energy is at least 5;
 * otherwise the energy panel opens.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// 绘图界面
/// </summary>
public class DrawPanel : BasePanel, IBeginDragHandler, IDragHandler, IEndDragHandler
{
    // 画线宽度
    private float colliderWidth = 0.12f;
    // 线的开始颜色
    Color startColor = Color.black;
    // 线的结束颜色
    Color endColor = Color.black;
    //线的贴图材质球
    Material lineMaterial;

    //当前正在画的线
    LineRenderer nowline;
    //线段上的所有点位
    List<Vector2> linePositions;
    //是否正在画线
    bool isDrawing;
    //是否可以画图
    [HideInInspector]
    public bool canDraw;
    //使用的颜色
    public E_LineColor lineColor;

    /// <summary>
    /// One-slot buffer reused by GetRayIntersectionNonAlloc; only whether any hit exists is used.
    /// </summary>
    RaycastHit2D[] hitInfos = new RaycastHit2D[1];

    /// <summary>
    /// 鼠标点世界坐标记录
    /// </summary>
    Vector2 mousePosInWorld;

    /// <summary>
    /// 鼠标是否点击在画面板上
    /// </summary>
    bool isHitDrawPanel;

    public override void Init()
    {
        lineMaterial = BaseManager<ResMgr>.Instence.Load<Material>("Line");

        // The saved color id is cast straight to E_LineColor, so saved ids follow the enum's
        // numeric values.
        ChangeLineColor((E_LineColor)BaseManager<GameDataMgr>.Instence.userData.nowSelColorID);
    }

    //开始绘制
    void StartDraw()
    {
        isDrawing = true;
        // Each stroke gets its own new GameObject; OnBeginDrag calls ClearLines to destroy the
        // previous one just before this.
        nowline = CreatLine();
        //记录绘制的线段的所有点位
        linePositions = new();
    }

    // 绘制过程
    void OnDraw()
    {
        // 开始画线
        nowline.positionCount++;

        // 获取当前鼠标在世界窗口的坐标
        //输入窗口中的点的坐标：输入屏幕坐标，z值不可以
        // 获取到鼠标在世界中的点：输入窗口坐标，z值随便
        mousePosInWorld = Camera.main.ScreenToWorldPoint(Input.mousePosition);

        //根据点转移位线段位置
        nowline.SetPosition(nowline.positionCount - 1, mousePosInWorld);

        //记录该点
        linePositions.Add(mousePosInWorld);
    }

    void DrawOver()
    {
        isDrawing = false;

        // Nothing in this class sets canDraw back to true; it is public, so other code re-enables
        // drawing for the next turn.
        canDraw = false;

        //绘画完成添加碰撞检测
        PolygonCollider2D lineCollider = nowline.gameObject.AddComponent<PolygonCollider2D>();

        //计算线段的碰撞器轨迹
        var paths = GetColliderPath(linePositions);

        //设置道主线上
        lineCollider.SetPath(0, paths.ToArray());

        //添加刚体
        nowline.gameObject.AddComponent<Rigidbody2D>();

        // Sent after the collider and the body exist, so a listener sees a finished line.
        BaseManager<EventCenter>.Instence.SendMessage("PLATER_DRAW_OVER");
    }

    LineRenderer CreatLine()
    {
        // The parameterless constructor places an empty object at the origin with no parent.
        GameObject lineObj = new();
        lineObj.name = "Line";
        lineObj.tag = "Line";
        LineRenderer myLine = lineObj.AddComponent<LineRenderer>();

        myLine.positionCount = 0;
        myLine.numCornerVertices = 10;
        myLine.numCapVertices = 5;

        myLine.enabled = true;
        myLine.loop = false;

        myLine.startWidth = colliderWidth;
        myLine.endWidth = colliderWidth;

        myLine.startColor = startColor;
        myLine.endColor = endColor;

        myLine.material = lineMaterial;
        // Positions are local to lineObj, but lineObj sits at the origin with no parent, so they
        // match the world points the collider path is built from.
        myLine.useWorldSpace = false;
        myLine.generateLightingData = true;

        return myLine;
    }

    //计算线段的碰撞器轨迹点位
    List<Vector2> GetColliderPath(List<Vector2> linePositionLst)
    {
        // 用来存储 左右两边的边界数据
        List<Vector2> edgePoints = new();

        // For each segment, the start point is offset by half the width to both sides. The whole
        // outline goes out along one side and back along the other. Example: points (0,0),(1,0)
        // give the normal (0,1) and the path (1,-0.06),(0,-0.06),(0,0.06),(1,0.06), a closed
        // rectangle. With fewer than two points the loop does not run and the list is empty.
        for (int i = 1; i < linePositionLst.Count; i++)
        {
            // 求出每个点 左右两边 边界点 (和线的渲染顺序要一致)
            // 求垂直方向
            Vector3 nor = Vector3.Cross(linePositionLst[i - 1] - linePositionLst[i], Vector3.forward);
            // If two consecutive points are equal, the difference is zero and normalizing it gives
            // zero, so both edge points land on the centre point.
            Vector2 normal = nor.normalized;
            // 目标点一
            Vector2 pos1 = linePositionLst[i - 1] + 0.5f * colliderWidth * normal;
            // 目标点二
            Vector2 pos2 = linePositionLst[i - 1] - 0.5f * colliderWidth * normal;
            // Inserting at the front reverses the order of one side, so the polygon runs around
            // the line instead of zigzagging across it.
            edgePoints.Insert(0, pos2);
            edgePoints.Add(pos1);

            // The last point has no segment after it, so it reuses the normal of the final
            // segment.
            if (i == linePositionLst.Count - 1)
            {
                //最后一个点同样求出左右两边的边界点
                pos1 = linePositionLst[i] + 0.5f * colliderWidth * normal;
                pos2 = linePositionLst[i] - 0.5f * colliderWidth * normal;
                edgePoints.Insert(0, pos2);
                edgePoints.Add(pos1);
            }
        }

        return edgePoints;
    }

    /// <summary>
    /// 清除线
    /// </summary>
    public void ClearLines()
    {
        // 清除绳子多余节点
        if (nowline != null)
        {
            Destroy(nowline.gameObject);
            nowline = null;
        }
        // StartDraw creates a new list, so a null here only matters between strokes.
        linePositions = null;
    }

    /// <summary>
    /// 切换绘图线颜色
    /// </summary>
    public void ChangeLineColor(E_LineColor colorType)
    {
        // Only the colors used by the next CreatLine change; a line that is already drawn keeps
        // its colors. A value that matches no case falls to default and keeps the previous colors.
        switch (colorType)
        {
            default:
                break;
            case E_LineColor.black:
                startColor = Color.black;
                endColor = Color.black;
                break;
            case E_LineColor.red:
                startColor = Color.red;
                endColor = Color.red;
                break;
            case E_LineColor.green:
                startColor = Color.green;
                endColor = Color.green;
                break;
            case E_LineColor.blue:
                startColor = Color.blue;
                endColor = Color.blue;
                break;
            case E_LineColor.red2yellow:
                startColor = Color.red;
                endColor = Color.yellow;
                break;
            case E_LineColor.cyan2yellow:
                startColor = Color.cyan;
                endColor = Color.yellow;
                break;
            case E_LineColor.magenta2cyan:
                startColor = Color.magenta;
                endColor = Color.cyan;
                break;
            case E_LineColor.magenta2blue:
                startColor = Color.magenta;
                endColor = Color.blue;
                break;
            case E_LineColor.red2green:
                startColor = Color.red;
                endColor = Color.green;
                break;
        }
    }

    void Update()
    {
        if (!canDraw) return;

        // The mask holds only the CantDraw layer and the ray reaches 1000 units, so any hit means
        // the pointer is over an object that blocks drawing.
        if (Input.GetMouseButton(0))
        {
            //射线检测是否点在绘画面板上
            int rayHitCount = Physics2D.GetRayIntersectionNonAlloc(Camera.main.ScreenPointToRay(Input.mousePosition), hitInfos, 1000, 1 << LayerMask.NameToLayer("CantDraw"));

            //棋盘上没有则鼠标点在绘图面板上
            if (rayHitCount == 0)
            {
                isHitDrawPanel = true;
            }
            else
            {
                isHitDrawPanel = false;
            }
        }
    }
    #region 拖动事件
    public void OnBeginDrag(PointerEventData eventData)
    {

        if (!canDraw) return;

        //如果体力不足,则自动弹出补充体力界面
        if (BaseManager<GameDataMgr>.Instence.userData.energyValue < 5)
        {
            // Returning here means no stroke starts while the refill panel is shown.
            BaseManager<UIManager>.Instence.ShowPanel<AddEnergyPanel>();
            return;
        }

        //按下鼠标开始画线，必须绘图面板上
        if (isHitDrawPanel)
        {
            //清除之前的线条
            ClearLines();
            //开始画线
            StartDraw();
        }
    }

    public void OnDrag(PointerEventData eventData)
    {
        //第二次拖动开始的时候，可能不在绘图面板上
        if (isHitDrawPanel)
        {
            // A drag that began off the panel never set isDrawing, so moving onto the panel does
            // not start a line.
            if (isDrawing)
            {
                //正在画线
                OnDraw();
            }
        }
        else
        {
            //当一边拖动时，鼠标移出绘图面板时，此时停止绘制并造成碰撞
            if (isDrawing)
            {
                // Leaving the area ends the stroke at once; the later OnEndDrag then finds
                // isDrawing false and does nothing.
                DrawOver();
            }
        }
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        if (isDrawing)
        {
            DrawOver();
        }
    }
    #endregion
}
