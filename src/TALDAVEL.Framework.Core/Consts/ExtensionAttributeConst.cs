/*
 * Holds the string keys used to read attributes of extension nodes, such as ids, names, tooltips,
 * images, view locations, parent and target ids, visibility, show type and ordering. Most
 * constants carry the attribute name itself as their value, so the key in a node and the constant
 * name match.
 */
namespace TALDAVEL.Framework.Core.Consts
{
    public class ExtensionAttributeConst
    {
        public const string Id = "Id";
        public const string Code = "Code";
        public const string Name = "Name";
        /// <summary>
        /// The value is spelled with a lowercase t, so a case-sensitive lookup finds the key only
        /// through this constant, not by retyping the member name.
        /// </summary>
        public const string ToolTip = "Tooltip";
        /// <summary>
        /// 可设置Command\Menu\Category等Image属性
        /// </summary>
        public const string Image = "Image";
        /// <summary>
        /// 可设置Command\Menu\Category等SmallImage属性
        /// </summary>
        public const string SmallImage = "SmallImage";
        /// <summary>
        /// 可设置Command\Menu\Category等LargeImage属性
        /// </summary>
        public const string LargeImage = "LargeImage";
        /// <summary>
        /// 视图的Url
        /// </summary>
        public const string LocationUri = "LocationUri";
        public const string ItemType = "ItemType";
        /// <summary>
        /// Menu\Separator的引用自某个Command
        /// </summary>
        public const string CommandId = "CommandId";
        /// <summary>
        /// 暂时没用
        /// </summary>
        public const string TextImageRelation = "TextImageRelation";
        /// <summary>
        /// 暂时没用，设置命令的快捷键快捷键
        /// </summary>
        public const string ShortcutKeys = "ShortcutKeys";
        public const string CategoryId = "CategoryId";

        /// <summary>
        /// The member name and the value differ here: the attribute key read from a node is Class,
        /// not ClassName.
        /// </summary>
        public const string ClassName = "Class";
        public const string Extensions = "Extensions";
        public const string ContributorClass = "ContributorClass";
        public const string MenuType = "MenuType";
        /// <summary>
        /// 扩展点的目标节点ID，如分组ID\母模板ID
        /// </summary>
        public const string TargetId = "TargetId";
        /// <summary>
        /// 父亲节点ID，配置在菜单之间的分割符\MenuItem\分组\按钮之间相对位置时用到
        /// </summary>
        public const string ParentId = "ParentId";
        public const string EnabledFor = "EnabledFor";
        public const string Visible = "Visible";
        public const string ShowType = "ShowType";
        public const string Type = "Type";
        /// <summary>
        /// MenuGroup\AppMenuGroup的类型，地图视图插件工具栏按钮类型使用——Layout（布局栏）\Map（地图栏）\Data（数据栏）
        /// </summary>
        public const string ContentItemType = "ContentItemType";
        /// <summary>
        /// 排序用的字段，扩点新的视图时，当初始的菜单已装载后，为了让新增加的菜单放在首选，设置不同于初始菜单的大小，使得新的菜单更靠前
        /// </summary>
        public const string Order = "Order";
        /// <summary>
        /// 视图可见性，隐藏自某metadata/context
        /// </summary>
        public const string HideWhere = "HideWhere";
    }
}
