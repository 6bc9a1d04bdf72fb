/*
 * Grid picker for alliance symbols, sized by the configured SymbolCount, with the current symbol
 * highlighted. Clicking a cell moves the "selected" page to it and posts
 * "AllianceSymbolNotification" with its icon index, which AllianceCreateWindow uses to update its
 * icon.
 */
using FairyGUI;
using GameLib.NotificationCenter;
using AllianceUI;

public class AllianceSymbolWindow : PopupWindow<AllianceSymbolNode>
{
	private BaseUISource _uiSource;
	private int _symbol;
	private AllianceSymbolCellNode _symbolCellNode;

	public AllianceSymbolWindow(int symbol)
	{
		_uiSource = new BaseUISource(true, "AllianceUI");
		AddUISource(_uiSource);
		PackageName = "AllianceUI";
		ResourceName = "AllianceSymbolNode";
		_symbol = symbol;
	}

	protected override void OnInit()
	{
		base.OnInit();
		_mainNode.list.itemRenderer = renderListItem;
		_mainNode.list.numItems = DataHandler<AllianceDataHandler>.Instance.AllianceConfigData.SymbolCount;
		_mainNode.list.onClickItem.Add(itemClickEvent);
	}

	public override void Dispose()
	{
		_uiSource.RemovePackage();
		base.Dispose();
	}

	private void renderListItem(int index, GObject obj)
	{
		var symbolCellNode = (AllianceSymbolCellNode)obj;
		symbolCellNode.reload(index);
		// The cell matching the starting symbol is remembered so a later click can switch it back
		// to "none".
		if (_symbol == symbolCellNode.iconIndex)
		{
			_symbolCellNode = symbolCellNode;
			_symbolCellNode.status.selectedPage = "selected";
		}
	}

	private void itemClickEvent(EventContext eventContext)
	{
		AllianceSymbolCellNode comp = eventContext.data as AllianceSymbolCellNode;
		comp.status.selectedPage = "selected";
		_symbolCellNode.status.selectedPage = "none";
		_symbolCellNode = comp;

		// The icon index travels as UserInfo with no sender object.
		NotificationCenter.Default.Post("AllianceSymbolNotification", null, _symbolCellNode.iconIndex);
	}
}
