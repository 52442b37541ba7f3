using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using Object = UnityEngine.Object;

public class GameBlock : MonoBehaviour
{
    /// <summary>
    ///     블럭 타입
    /// </summary>
    public enum BLOCK_TYPE
    {
        /// <summary>
        ///     보통 것 그대로
        /// </summary>
        NORMAL,
        /// <summary>
        ///     힌트에 쓸 것
        /// </summary>
        HINT,
        /// <summary>
        ///     그림자 색 블랙
        /// </summary>
        SHADOW_BLACK,
        /// <summary>
        ///     그림자 색 알파
        /// </summary>
        SHADOW_ALPHA
    }

    /// <summary>
    ///     block Index
    /// </summary>
    private int m_blockIndex;

    /// <summary>
    ///     block state enum
    /// </summary>
    public BLOCK_STATE m_blockState
    {
        get; private set;
    }

    /// <summary>
    ///     block data
    /// </summary>
    private TableBlock m_blockData;

    /// <summary>
    ///     Tile Pool 이용할 list
    /// </summary>
    private List<GameBlockTile> m_listTiles = new List<GameBlockTile>();

    /// <summary>
    ///     block BackGround Tile Transform
    /// </summary>
    public Transform m_transTiles;

    /// <summary>
    ///     Shadow BackGround Tile Transform
    /// </summary>
    public Transform m_transShadow;

    /// <summary>
    ///     Shadow Object
    /// </summary>
    public GameObject m_objShadow;

    /// <summary>
    ///     그냥 대충 넣었을때 반응하는 위치 이동 Tween
    /// </summary>
    public TweenPosition m_twpBlock;

    /// <summary>
    ///     그냥 대충 넣었을때 반응하는 크기 변경 Tween
    /// </summary>
    public TweenScale m_twsBlock;

    /// <summary>
    ///     아무것도 안할때 나오는 블럭 이펙트 Animator
    /// </summary>
    public Animator m_animNoInput;

    /// <summary>
    ///     아무것도 안할때 나오는 블럭 이펙트 child RootTransform
    /// </summary>
    public Transform m_transRoot;

    /// <summary>
    ///     블럭 눌렀을 때 Event
    /// </summary>
    private UnityAction<int, GameBlock, Vector3, Vector3> m_actionPointDown;

    /// <summary>
    ///     블럭 드래그 할 때 Event
    /// </summary>
    private UnityAction<int, GameBlock, Vector3, Vector3> m_actionDrag;

    /// <summary>
    ///     블럭 드래그가 끝났을 때 Event
    /// </summary>
    private UnityAction<int, GameBlock, Vector3, Vector3> m_actionDragEnd;

    /// <summary>
    ///     그림자 타일 pool에서 가져올 리스트
    /// </summary>
    private List<GameBlockTile> m_listShadow = new List<GameBlockTile>();

    /// <summary>
    ///     block 중앙 위치 값
    /// </summary>
    private Vector3 m_centerPosi;

    /// <summary>
    ///     getter Block Index
    /// </summary>
    public int GetBlockIndex
    {
        get { return m_blockIndex; }
    }

    /// <summary>
    ///     getter Block Data
    /// </summary>
    public TableBlock GetblockData
    {
        get { return m_blockData; }
    }

    private void Start()
    {
        AddEventTrigger(gameObject, EventTriggerType.PointerDown, OnPointDown);
        AddEventTrigger(gameObject, EventTriggerType.Drag, OnDraged);
        AddEventTrigger(gameObject, EventTriggerType.PointerUp, OnEndDrag);
    }

    /// <summary>
    ///     Event Trigger EventID 추가
    /// </summary>
    /// <param name="target">Target GO</param>
    /// <param name="triggerType">추가할 이벤트 타입</param>
    /// <param name="callBack">연결할 함수</param>
    private void AddEventTrigger(GameObject target, EventTriggerType triggerType, UnityAction<BaseEventData> callBack)
    {
        var trigger = GetEventtrigger(target);
        var entry = new EventTrigger.Entry();
        entry.eventID = triggerType;
        entry.callback = new EventTrigger.TriggerEvent();
        entry.callback.AddListener(callBack);
        trigger.triggers.Add(entry);
    }

    /// <summary>
    ///     EventTrigger GetComponent
    /// </summary>
    /// <param name="target">Target GO</param>
    /// <returns>Event Trigger</returns>
    private EventTrigger GetEventtrigger(GameObject target)
    {
        EventTrigger trigger = target.GetComponent<EventTrigger>();
        if (trigger == null)
        {
            trigger = target.AddComponent<EventTrigger>();
        }
        return trigger;
    }

    /// <summary>
    ///     Event- Point Down 되었을 때
    /// </summary>
    /// <param name="e">Base Event Data</param>
    private void OnPointDown(BaseEventData e)
    {
        PointerEventData eventData = (PointerEventData)e;
        Vector3 pos = eventData.pressEventCamera.ScreenToWorldPoint(eventData.position);
        if (m_actionPointDown != null)
        {
            m_actionPointDown(m_blockIndex, this, pos, m_centerPosi);
        }
    }

    /// <summary>
    ///     Event- Drag 할 때
    /// </summary>
    /// <param name="e">Base Event Data</param>
    private void OnDraged(BaseEventData e)
    {
        PointerEventData eventData = (PointerEventData)e;
        Vector3 pos = eventData.pressEventCamera.ScreenToWorldPoint(eventData.position);
        if (m_actionDrag != null)
        {
            m_actionDrag(m_blockIndex, this, pos, m_centerPosi);
        }
    }

    /// <summary>
    ///     Event- 끝났을 때
    /// </summary>
    /// <param name="e">Base Event Data</param>
    private void OnEndDrag(BaseEventData e)
    {
        PointerEventData eventData = (PointerEventData)e;
        Vector3 pos = eventData.pressEventCamera.ScreenToWorldPoint(eventData.position);
        if (m_actionDragEnd != null)
        {
            m_actionDragEnd(m_blockIndex, this, pos, m_centerPosi);
        }
    }

    /// <summary>
    ///     ReleaseGameBlock- Pool에 넣으면서 초기화함
    /// </summary>
    public void Release()
    {
        for (int i = 0, max = m_listTiles.Count; i < max; i++)
        {
            MonoSingleTon<GameBlockTilePoolManager>.Instance.Push(m_listTiles[i]);
        }
        for (int i = 0, max = m_listShadow.Count; i < max; i++)
        {
            MonoSingleTon<GameBlockTilePoolManager>.Instance.Push(m_listShadow[i]);
        }
        m_listTiles.Clear();
        m_listShadow.Clear();
        m_actionPointDown = null;
        m_actionDrag = null;
        m_actionDragEnd = null;
    }

    /// <summary>
    ///     블럭 Event 세팅
    /// </summary>
    /// <param name="actionPointDown">Event-PointDown</param>
    /// <param name="actionDrag">Event-Drag</param>
    /// <param name="actionDragEnd">Event-End Drag</param>
    public void SetEvent(UnityAction<int, GameBlock, Vector3, Vector3> actionPointDown, UnityAction<int, GameBlock, Vector3, Vector3> actionDrag, UnityAction<int, GameBlock, Vector3, Vector3> actionDragEnd)
    {
        m_actionPointDown = actionPointDown;
        m_actionDrag = actionDrag;
        m_actionDragEnd = actionDragEnd;
    }

    /// <summary>
    ///     Block Tile 세팅
    /// </summary>
    /// <param name="blockData">Block Data</param>
    /// <param name="blockType">Block Type</param>
    public void SetBlockData(TableBlock blockData, BLOCK_TYPE blockType)
    {
        m_blockState = BLOCK_STATE.PUT_WAIT;
        m_blockData = blockData;
        m_blockIndex = blockData.index;
        CreateBlockTiles(blockData.tiles, blockData.colorIndex, blockType);
        CreateShadowBlock(blockData.tiles, blockData.colorIndex, blockType);
        CalculateCenter();
    }

    /// <summary>
    ///     유저가 블럭 선택함
    /// </summary>
    /// <param name="parent">부모 트랜스폼</param>
    public void SetSelectBlock(Transform parent)
    {
        m_blockState = BLOCK_STATE.SELECTED;
        SetActiveOutLine(true);
        SetActiveShadow(false);
        transform.SetParent(parent);
        transform.SetAsLastSibling();
        transform.localScale = Vector3.one;
    }

    /// <summary>
    ///     블럭 위치 재설정 - 처음 위치로 돌아감
    /// </summary>
    /// <param name="parent">부모 트랜스폼</param>
    /// <param name="targetPosi">목표 위치</param>
    public void SetWaitBlock(Transform parent, Vector3 targetPosi)
    {
        transform.SetParent(parent);
        SetActiveOutLine(false);
        StartCoroutine(MoveToWaitBlock(targetPosi));
    }

    /// <summary>
    ///     Wait 위치로 이동 후 대기 상태로 전환
    /// </summary>
    /// <param name="targetPosi">Target Wait Position</param>
    /// <returns>Routine</returns>
    IEnumerator MoveToWaitBlock(Vector3 targetPosi)
    {
        m_blockState = BLOCK_STATE.RESET_BLOCK;
        float moveTime = 0f;
        Vector3 fromPosi = transform.localPosition;
        Vector3 fromScale = transform.localScale;
        while (moveTime <= 1f)
        {
            moveTime += Time.deltaTime * 10f;
            transform.localPosition = Vector3.Lerp(fromPosi, targetPosi, moveTime);
            transform.localScale = Vector3.Lerp(fromScale, Vector3.one, moveTime);
            yield return null;
        }
        transform.localPosition = targetPosi;
        transform.localScale = Vector3.one;
        yield return StartCoroutine(PutWaitBounceBlock(targetPosi));
        transform.localPosition = targetPosi;
        transform.localScale = Vector3.one;
        SetTouchArea(GameBlockTile.TOUCH_AREA_TYPE.WAIT);
        SetActiveShadow(true);
        m_blockState = BLOCK_STATE.PUT_WAIT;
    }

    /// <summary>
    ///     Wait 위치 도달했을때 가벼운 튕김 효과
    /// </summary>
    /// <param name="targetPosi">Target Wait Position</param>
    /// <returns>Routine</returns>
    IEnumerator PutWaitBounceBlock(Vector3 targetPosi)
    {
        Transform transBounce = transform;
        Vector3 upPosi = new Vector3(targetPosi.x, targetPosi.y + 2f, targetPosi.z);
        Vector3 downPosi = new Vector3(targetPosi.x, targetPosi.y - 2f, targetPosi.z);

        int bounceCount = 5;
        while (bounceCount > 0)
        {
            transBounce.localPosition = bounceCount % 2 == 0 ? upPosi : downPosi;
            bounceCount--;
            yield return null;
            yield return null;
            yield return null;
        }
    }

    /// <summary>
    ///     맵에 블럭 둠
    /// </summary>
    /// <param name="parent">부모 트랜스폼</param>
    /// <param name="targetPosi">목표 위치</param>
    public void SetPutBlock(Transform parent, Vector3 targetPosi)
    {
        SetActiveShadow(false);
        transform.SetParent(parent);

        StartCoroutine(PutMapBounceBlock(targetPosi));
    }

    /// <summary>
    ///     맵에 블럭 놓을때 effect
    ///     좌우로 살짝 움직임
    /// </summary>
    /// <param name="targetPosi">Target Map Position</param>
    /// <returns>Routine</returns>
    IEnumerator PutMapBounceBlock(Vector3 targetPosi)
    {
        Transform transBounce = transform;
        transBounce.localScale = Vector3.one;
        
        SetActiveOutLine(false);
        Vector3 rightPosi = new Vector3(targetPosi.x + 1f, targetPosi.y, targetPosi.z);
        Vector3 leftPosi = new Vector3(targetPosi.x - 1f, targetPosi.y, targetPosi.z);

        int bounceCount = 4;
        while (bounceCount > 0)
        {
            transBounce.localPosition = bounceCount % 2 == 0 ? rightPosi : leftPosi;
            bounceCount--;
            yield return null;
        }
        transBounce.localPosition = targetPosi;
        m_blockState = BLOCK_STATE.PUT_MAP;
        SetTouchArea(GameBlockTile.TOUCH_AREA_TYPE.PUT_MAP);
    }

    /// <summary>
    ///     각 Block이 갖고 있는 타일의 Image Raycast Update
    /// </summary>
    /// <param name="type">Image Raycast Type</param>
    public void SetTouchArea(GameBlockTile.TOUCH_AREA_TYPE type)
    {
        for (int i = 0, max = m_listTiles.Count; i < max; i++)
        {
            m_listTiles[i].ChangeTouchArea(type);
        }
    }

    /// <summary>
    ///     각 Block이 갖고 있는 타일의 OutLine Effect Update
    /// </summary>
    /// <param name="isActive">Active State</param>
    public void SetActiveOutLine(bool isActive)
    {
        for (int i = 0, max = m_listTiles.Count; i < max; i++)
        {
            m_listTiles[i].SetActiveOutLine(isActive);
        }
    }

    /// <summary>
    ///     블럭이 대충 놓였을때 Effect Set
    /// </summary>
    /// <param name="isActive">Active State</param>
    public void SetActiveShadow(bool isActive)
    {
        m_objShadow.SetActive(isActive);
    }

    /// <summary>
    ///     Block Tiles 만들기
    /// </summary>
    /// <param name="tiles">x - index, y - index</param>
    /// <param name="colorIndex">Tile Color</param>
    /// <param name="blockType">Tile Type</param>
    private void CreateBlockTiles(TableBlockTile[] tiles, int colorIndex, BLOCK_TYPE blockType)
    {
        for (int i = 0, max = tiles.Length; i < max; i++)
        {
            GameBlockTile deploy = MonoSingleTon<GameBlockTilePoolManager>.Instance.Pop();
            deploy.transform.SetParent(m_transTiles);
            deploy.transform.localScale = Vector3.one;
            deploy.transform.localEulerAngles = Vector3.zero;
            deploy.transform.localPosition = new Vector3(BaseData.map_tile_size_x * tiles[i].x, BaseData.map_tile_size_y * tiles[i].y, 0f);
            deploy.SetBlockTile(colorIndex, blockType);
            m_listTiles.Add(deploy);
        }
    }

    /// <summary>
    ///     그림자 Tile 만들기
    /// </summary>
    /// <param name="tiles">x - index, y - index</param>
    /// <param name="colorIndex">Tile Color</param>
    /// <param name="blockType">Tile Type</param>
    private void CreateShadowBlock(TableBlockTile[] tiles, int colorIndex, BLOCK_TYPE blockType)
    {
        if (blockType != BLOCK_TYPE.NORMAL)
            return;
        for (int i = 0, max = tiles.Length; i < max; i++)
        {
            GameBlockTile deploy = MonoSingleTon<GameBlockTilePoolManager>.Instance.Pop();
            deploy.transform.SetParent(m_transShadow);
            deploy.transform.localScale = Vector3.one;
            deploy.transform.localEulerAngles = Vector3.zero;
            deploy.transform.localPosition = new Vector3(BaseData.map_tile_size_x * tiles[i].x + 36f, BaseData.map_tile_size_y * tiles[i].y - 38f, 0f);
            deploy.SetBlockTile(colorIndex, BLOCK_TYPE.SHADOW_BLACK);
            m_listShadow.Add(deploy);
        }
        SetActiveShadow(true);
    }

    /// <summary>
    ///     힌트 블럭 생성됐을 때 효과 and 계속효과
    /// </summary>
    /// <param name="onComplete">완료 후 실행할 메소드</param>
    public void ShowHintEffect(UnityAction onComplete)
    {
        m_twsBlock.m_action_complete = onComplete;
        m_twsBlock.m_from = Vector3.one;
        m_twsBlock.m_to = new Vector3(1.1f, 1.1f, 1f);
        m_twsBlock.Play();
        StartCoroutine(ChangeHintEffectAlpha());
    }

    /// <summary>
    ///     Hint 효과 - alpha value Update
    /// </summary>
    /// <returns>Routine</returns>
    IEnumerator ChangeHintEffectAlpha()
    {
        float time = 0;
        Color from = new Color(1f, 1f, 1f, 0.1f);
        Color to = new Color(1f, 1f, 1f, 0.5f);
        while (time < 1f)
        {
            time += Time.deltaTime * 8f;
            ChangeTileColor(Color.Lerp(from, to, time));
            yield return null;
        }
        ChangeTileColor(to);
    }

    /// <summary>
    ///     각 Block이 갖고 있는 Tile의 Color Update
    /// </summary>
    /// <param name="color">Target Color</param>
    private void ChangeTileColor(Color color)
    {
        for (int i = 0, max = m_listTiles.Count; i < max; i++)
        {
            m_listTiles[i].ChangeColor(color);
        }
    }

    /// <summary>
    ///     Hint Tile의 Alpha 변경 속도 Update
    /// </summary>
    /// <param name="speed">속도 값</param>
    public void ChangeHintAlphaSpeed(float speed)
    {
        for (int i = 0, max = m_listTiles.Count; i < max; i++)
        {
            m_listTiles[i].ChangeAlphaSpeed(speed);
        }
    }

    /// <summary>
    ///     아무것도 안했을때 뜨는 애니메이션
    /// </summary>
    /// <param name="isActive">active State</param>
    public void SetNoInputEffect(bool isActive)
    {
        m_animNoInput.enabled = isActive;
        if (isActive == false)
        {
            m_transRoot.localPosition = Vector3.zero;
        }
    }

    /// <summary>
    ///     블럭 Effect 취소
    /// </summary>
    public void EndEffectAction()
    {
        SetActiveOutLine(true);
        //블럭 위치 복원
        m_twpBlock.m_from = Vector3.zero;
        m_twpBlock.m_to = new Vector3(0f, 20f, 0f);
        m_twpBlock.Play();
        m_twpBlock.m_action_complete = delegate { SetActiveOutLine(false); };
        //블럭 크기 복원
        m_twsBlock.m_from = Vector3.one;
        m_twsBlock.m_to = new Vector3(1.3f, 1.3f, 1f);
        m_twsBlock.Play();
    }

    /// <summary>
    ///     블럭이 차지하고 있는 범위 x-index 최대, 최소 # y-index 최대, 최소
    /// </summary>
    /// <param name="block_data">Block Data</param>
    /// <param name="min_x">최소 x index</param>
    /// <param name="max_x">최대 x index</param>
    /// <param name="min_y">최소 y index</param>
    /// <param name="max_y">최대 y index</param>
    void GetMinMaxTilePosi(TableBlock block_data, out int min_x, out int max_x, out int min_y, out int max_y)
    {
        min_x = 100;
        max_x = -100;
        min_y = 100;
        max_y = -100;
        for (int i = 0, max = block_data.tiles.Length; i < max; i++)
        {
            int x = block_data.tiles[i].x;
            int y = block_data.tiles[i].y;
            if (x < min_x)
            {
                min_x = x;
            }
            if (x > max_x)
            {
                max_x = x;
            }
            if (y < min_y)
            {
                min_y = y;
            }
            if (y > max_y)
            {
                max_y = y;
            }
        }
    }

    /// <summary>
    ///     Block Center Position Calculate
    /// </summary>
    private void CalculateCenter()
    {
        int min_x, max_x, min_y, max_y;
        GetMinMaxTilePosi(m_blockData, out min_x, out max_x, out min_y, out max_y);

        float x_dir = min_x + max_x;
        float x_pos = x_dir / 2f * BaseData.map_tile_size_x;
        float y_pos = min_y * BaseData.map_tile_size_y;

        m_centerPosi = new Vector3(x_pos, y_pos, 0f);
    }
}
