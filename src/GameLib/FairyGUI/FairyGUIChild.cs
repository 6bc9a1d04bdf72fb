namespace FairyGUI
{
    /// <summary>
    /// The maker's helpers on a UI object's place and look in its parent.
    /// </summary>
    public static class FairyGUIChild
    {
        /// <summary>
        /// Takes obj off its parent, disposing it when dispose is true; an object without a parent
        /// is only disposed. Called as obj.removeFromParent() through GObjectConvert, which is
        /// in scope in every file.
        /// </summary>
        public static void removeFromParent(GObject obj, bool dispose = false)
        {
            if (obj.parent != null)
            {
                obj.parent.RemoveChild(obj, dispose);
            }
            else if (dispose)
            {
                obj.Dispose();
            }
        }

        /// <summary>
        /// Sets the brightness of the object's icon (its child named "icon", else the object
        /// itself): 0 as drawn, -0.2 a fifth darker. Each call replaces the previous setting.
        /// </summary>
        public static void adjustIconBrightness(this GObject obj, float brightness)
        {
            GComponent component = obj as GComponent;
            GObject icon = component != null ? component.GetChild("icon") : null;
            GObject target = icon ?? obj;
            ColorFilter filter = new ColorFilter();
            filter.AdjustBrightness(brightness);
            target.filter = filter;
        }
    }
}
