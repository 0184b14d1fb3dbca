// Stand-in for FullInspector, an editor inspector and serializer: its attributes only steer the
// Unity editor, so here they hold nothing. BaseScriptableObject is a plain ScriptableObject.
using System;

namespace FullInspector
{
	public enum CommentType { None, Info, Warning, Error }

	public class BaseScriptableObject<TSerializer> : UnityEngine.ScriptableObject { }
	public class FullSerializerSerializer { }

	[AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
	public class InspectorAttribute : Attribute { }

	public class ShowInInspectorAttribute : InspectorAttribute { }
	public class InspectorHidePrimaryAttribute : InspectorAttribute { }
	public class InspectorDividerAttribute : InspectorAttribute { }
	public class InspectorIndentAttribute : InspectorAttribute { }
	public class InspectorDisabledAttribute : InspectorAttribute { }
	public class NotSerializedAttribute : InspectorAttribute { }
	/// <summary>
	/// The argument is dropped here, while FullInspector's attributes of this kind keep their
	/// arguments in fields its editor reads.
	/// </summary>
	public class InspectorOrderAttribute : InspectorAttribute { public InspectorOrderAttribute(double order) { } }
	public class InspectorMarginAttribute : InspectorAttribute { public InspectorMarginAttribute(int margin) { } }
	public class InspectorHeaderAttribute : InspectorAttribute { public InspectorHeaderAttribute(string header) { } }
	public class InspectorCategoryAttribute : InspectorAttribute { public InspectorCategoryAttribute(string category) { } }
	public class InspectorTooltipAttribute : InspectorAttribute { public InspectorTooltipAttribute(string tooltip) { } }
	public class InspectorNameAttribute : InspectorAttribute { public InspectorNameAttribute(string name) { } }
	public class InspectorShowIfAttribute : InspectorAttribute { public InspectorShowIfAttribute(string memberName) { } }
	public class InspectorHideIfAttribute : InspectorAttribute { public InspectorHideIfAttribute(string memberName) { } }
	public class InspectorCommentAttribute : InspectorAttribute { public InspectorCommentAttribute(CommentType type, string comment) { } }
	public class InspectorRangeAttribute : InspectorAttribute { public InspectorRangeAttribute(float min, float max, float step) { } }
}
