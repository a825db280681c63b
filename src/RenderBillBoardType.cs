/// <summary>
/// Lists three billboard rendering modes: normal, horizontal and vertical.
/// </summary>
public enum RenderBillBoardType
{
  Normal,
  Horizontal,
  Vertical
}
