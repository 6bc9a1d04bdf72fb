/// 帮助列表 Window Controller
public class FAQWindowsController{
	//窗口关闭事件
	private static event FAQWindowDelegate _FAQWindowsEvent;
	//注册事件
	public static void addWindowCloseEvent(FAQWindowDelegate closeEvent){
		_FAQWindowsEvent += closeEvent;
	}
    //移除事件
	public static void removeWindowCloseEvent(FAQWindowDelegate closeEvent){
		_FAQWindowsEvent -= closeEvent;
	}
	public static void CloseEvent(){
		if(_FAQWindowsEvent != null){
			// Calls every registered close handler once, then drops them all, so each handler must
			// register again for the next close.
			_FAQWindowsEvent();			
			_FAQWindowsEvent = null;
		}
	}
}
