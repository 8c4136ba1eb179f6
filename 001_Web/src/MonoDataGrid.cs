using System.Web.UI;
using System.Web.UI.WebControls;

namespace web
{
	/// <summary>
	/// The DataGrid of every page (Web.config maps the tag to it). Mono's DataGrid saves the grid's own
	/// style in slot 9 of its view state but reads it back from slot 8 and takes slot 9 for a list of
	/// columns, so a post back of a grid whose width or style was set fails ("Specified cast is not
	/// valid"). Here the style's state travels beside the rest and is loaded into ControlStyle itself.
	/// </summary>
	public class MonoDataGrid : DataGrid
	{
		protected override object SaveViewState()
		{
			object[] state = base.SaveViewState() as object[];
			if (state == null || state.Length < 10 || state[9] == null)
			{
				return state;
			}
			object style = state[9];
			state[9] = null;
			return new Pair(state, style);
		}

		protected override void LoadViewState(object savedState)
		{
			Pair pair = savedState as Pair;
			if (pair == null)
			{
				base.LoadViewState(savedState);
				return;
			}
			base.LoadViewState(pair.First);
			((IStateManager)ControlStyle).LoadViewState(pair.Second);
		}
	}
}
