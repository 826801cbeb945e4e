namespace ESCAPE.UI
{
	public class Button {

		/// <summary>
		/// The last thing pressed; a number group spends a move on block_image and regains one on
		/// button_undo, and none changes nothing.
		/// </summary>
		public enum button_type{
			none,
			block_image,
			button_undo,
		}
	}
}
