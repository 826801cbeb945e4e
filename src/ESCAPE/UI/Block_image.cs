using UnityEngine;
using ESCAPE.DATA;
using ESCAPE.SYSTEM;

namespace ESCAPE.UI
{
	/// <summary>
	/// The picture and touch target of one cell (block_base) or one block (block). A swipe moves
	/// the pressed block's group; a tap on a cell beside the selected group moves the group there.
	/// </summary>
	public class Block_image : MonoBehaviour {

		public UIWidget widget;
		public UILabel count_label;
		public BoxCollider box;
		public GameObject selected_mark;

		public Block block;
		public Block_base block_base;

		public Vector3 press_position;

		public void reset(Block_base input_base){
			block = null;
			block_base = input_base;
			name = "image " + input_base.name;
			count_label.text = string.Empty;
			selected_mark.SetActive(false);
			change_gate_image();
			reposition(input_base);
		}

		public void reset(Block input_block){
			block = input_block;
			block_base = null;
			name = "image " + input_block.name;
			change_block_image();
			change_count_image();
			reposition(input_block.current_block_base);
		}

		/// <summary>
		/// Cells lie at z 0 and blocks in front of them at z -1, 64 pixels a cell around the
		/// board's centre.
		/// </summary>
		public void reposition(Block_base input_base){
			Block_base_list _list = Main.main_static.data.block_base_list;
			float _z = 0f;
			if(block != null){
				_z = -1f;
			}
			this.transform.localPosition = new Vector3(input_base.position_x * 64f - _list.block_base_center_x,
			                                           _list.block_base_center_y - input_base.position_y * 64f, _z);
		}

		public void change_block_image(){
			selected_mark.SetActive(block.current_group.block_group_state == Const.Data.Block_group_state.selected);
			widget.color = get_color();
		}

		public void change_count_image(){
			if(block.current_group.block_group_type == Const.Data.Block_group_type.number){
				count_label.text = block.current_group.current_count.ToString();
			}else{
				count_label.text = string.Empty;
			}
		}

		public void change_gate_image(){
			widget.color = get_color();
		}

		/// <summary>
		/// The one mapping from what the image shows to its colour.
		/// </summary>
		public Color get_color(){
			Settings _settings = Main.main_static.settings;
			Color _color = _settings.white;
			if(block != null){
				Block_group _group = block.current_group;
				if(_group.block_group_type == Const.Data.Block_group_type.human){
					_color = _settings.blue;
				}else if(_group.block_group_type == Const.Data.Block_group_type.killer){
					_color = _settings.red;
				}else{
					_color = _settings.block_color[_group.group_no % _settings.block_color.Count];
				}
			}else if(block_base.block_base_type == Const.Data.Block_base_type.wall){
				_color = _settings.base_color;
			}else if(block_base.block_base_type == Const.Data.Block_base_type.lock_base){
				_color = _settings.blue;
			}else if(block_base.block_base_type == Const.Data.Block_base_type.gate){
				_color = _settings.red;
			}else if(block_base.block_base_type == Const.Data.Block_base_type.locked_gate){
				if(block_base.block_base_state == Const.Data.Block_base_state.gate_closed){
					_color = _settings.button_unavailable;
				}else{
					_color = _settings.red;
				}
			}
			return _color;
		}

		void OnPress(bool pressed){
			Main _main = Main.main_static;
			if(_main.game_state_manager.game_state != Const.Data.Game_state.play){
				return;
			}
			Block_group_list _group_list = _main.data.block_group_list;
			if(pressed){
				if(block != null){
					_group_list.select_group(block.current_group);
				}
				press_position = Main.get_mouse_position();
			}else{
				Const.Data.Block_direction _direction = Const.Data.vector3_to_direction(
					Main.get_mouse_position() - press_position, _main.settings.button_select_level_click_detection_limit_pixel);
				// A tap on a cell beside the selected group moves the group onto that cell.
				if(_direction == Const.Data.Block_direction.none && block_base != null){
					_direction = Const.Data.get_opposite_direction(block_base.is_selected_group_in_neighborhood());
				}
				Block_group _group = _group_list.selected_group;
				if(_direction != Const.Data.Block_direction.none && _group != null && _group.check_movability(_direction)){
					_main.game_state_manager.pressed_button = Button.button_type.block_image;
					_group_list.move_end(_direction);
				}
			}
		}
	}
}
