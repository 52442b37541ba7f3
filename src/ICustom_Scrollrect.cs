public interface ICustom_Scrollrect
{
    int Custom_Scrollrect_GetItemCount(Custom_Scrollrect scroller);

    float Custom_Scrollrect_GetItemSize(Custom_Scrollrect scroller, int dataIndex);

    Custom_Scrollrect_Item GetItem(Custom_Scrollrect scroller, int dataIndex, int cellIndex);
}
