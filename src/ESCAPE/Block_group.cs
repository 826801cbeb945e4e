/*
 * Groups Block components that move together as one piece, with a type that decides what is
 * checked after each move. Blocks are created by add_block against a Block_base. A move ends in
 * move_end, which relocates every block in two passes and then runs check_after_move, where number
 * groups adjust their counter and human, killer and key groups may end or clear the game through
 * the shared game state manager. check_movability decides beforehand whether a move may happen,
 * and change_state keeps the global selected_group in step with the group's own selection state.
 */
using UnityEngine;
using System.Collections.Generic;

using ESCAPE.UI;

namespace ESCAPE
{
	namespace DATA
	{
		public class Block_group : MonoBehaviour {

			public int group_no;
			/// <summary>
			/// Both counts are set together by initialize_count; reset copies initial_count back
			/// into current_count, and check_after_move changes only current_count.
			/// </summary>
			public int initial_count;
			public int current_count;
			
			public List<Block> block_list = new List<Block>();

			public ESCAPE.SYSTEM.Const.Data.Block_group_type block_group_type;
			public ESCAPE.SYSTEM.Const.Data.Block_group_state block_group_state;

			public UI_animation_loop animation_loop;

			void Start(){

			}

			// Update is called once per frame
			void Update () {
	
			}
			
			public Block add_block(Block_base input_base){
				print("creating block");
				GameObject _block_gameObject = new GameObject();
				Block _block = _block_gameObject.AddComponent<Block>();
				_block.initialize(this, input_base);
				_block.name = "x:"+input_base.position_x+"| y:"+input_base.position_y;
				_block.transform.parent = this.transform;
				this.block_list.Add (_block);
				
				return _block;
			}

			public void set_group_type(ESCAPE.SYSTEM.Const.Data.Block_group_type input_type){
				this.block_group_type = input_type;

			}
			
			public void initialize_count(int input_int){
				initial_count=input_int;
				current_count=input_int;
			}

			/// <summary>
			/// Only two transitions take effect: none to selected, which also makes this group the
			/// global selected_group, and selected to none. Any other request, including moving,
			/// leaves the state unchanged. Each transition that happens refreshes every block's
			/// image.
			/// </summary>
			public void change_state(ESCAPE.SYSTEM.Const.Data.Block_group_state input_state){

				if(this.block_group_state == ESCAPE.SYSTEM.Const.Data.Block_group_state.none){
					if(input_state == ESCAPE.SYSTEM.Const.Data.Block_group_state.selected){
						this.block_group_state = input_state;
						foreach (Block _block in block_list) {
							_block.current_block_image.change_block_image();
						}
						ESCAPE.SYSTEM.Main.main_static.data.block_group_list.selected_group = this;
					}
				}else if(this.block_group_state == ESCAPE.SYSTEM.Const.Data.Block_group_state.selected){
					if(input_state == ESCAPE.SYSTEM.Const.Data.Block_group_state.none){
						this.block_group_state = input_state;
						foreach (Block _block in block_list) {
							_block.current_block_image.change_block_image();
						}
					}
				}

			}

			public void reset(){
				this.current_count = this.initial_count;
				this.block_group_state = ESCAPE.SYSTEM.Const.Data.Block_group_state.none;

				foreach (Block _block in block_list) {
					_block.reset();
				}
			}

			public void move_start(ESCAPE.SYSTEM.Const.Data.Block_direction input_direction){

			}

			/// <summary>
			/// Two passes: every block releases its old base before any block claims a new one.
			/// When one member moves into a base another member just left, that member's release
			/// therefore cannot wipe the newcomer's claim.
			/// </summary>
			public void move_end(ESCAPE.SYSTEM.Const.Data.Block_direction input_direction){
				foreach (Block _block in block_list) {
					_block.move_end_prepare(input_direction);
					_block.current_block_base.set_current_block(null);
				}
				foreach (Block _block in block_list) {
					_block.move_end();
					_block.current_block_base.set_current_block(_block);
				}

				this.check_after_move();
			}

			public void check_after_move(){

				if(this.block_group_type == ESCAPE.SYSTEM.Const.Data.Block_group_type.number){
					ESCAPE.UI.Button.button_type _pressed_button = ESCAPE.SYSTEM.Main.main_static.game_state_manager.pressed_button;
					// A move started from a block tap spends one count and an undo gives it back;
					// any other pressed button leaves the count as it is.
					if (_pressed_button == ESCAPE.UI.Button.button_type.block_image){
						this.current_count = this.current_count - 1;
						foreach (ESCAPE.DATA.Block _block in this.block_list) {
							_block.current_block_image.change_count_image();
						}
					}else if(_pressed_button == ESCAPE.UI.Button.button_type.button_undo){
						this.current_count = this.current_count + 1;
						foreach (ESCAPE.DATA.Block _block in this.block_list) {
							_block.current_block_image.change_count_image();
						}
					}
				}else if(this.block_group_type == ESCAPE.SYSTEM.Const.Data.Block_group_type.human){
					bool _is_killer_near = false;
					bool _is_on_gate = false;
					// Any one block decides each flag. A gate cell counts as an exit, and so does
					// a locked gate whose state is empty, which the key check sets. If a killer is
					// next to any block, game over is chosen even when the human also stands on a
					// gate.
					foreach (Block _block in this.block_list) {
						_is_killer_near = _is_killer_near || _block.current_block_base.is_killer_in_neighborhood();
						_is_on_gate = _is_on_gate || _block.current_block_base.block_base_type 
							== ESCAPE.SYSTEM.Const.Data.Block_base_type.gate;
						_is_on_gate = _is_on_gate || (_block.current_block_base.block_base_type 
							== ESCAPE.SYSTEM.Const.Data.Block_base_type.locked_gate
						    && _block.current_block_base.block_base_state 
						    == ESCAPE.SYSTEM.Const.Data.Block_base_state.empty);
					}
					if(_is_killer_near){
						ESCAPE.SYSTEM.Main.main_static.game_state_manager.game_over();
                    }else if(_is_on_gate){
						ESCAPE.SYSTEM.Main.main_static.game_state_manager.game_clear();
                    }
				}else if(this.block_group_type == ESCAPE.SYSTEM.Const.Data.Block_group_type.killer){
					// Moving a killer re-checks the human's blocks, because the killer may have
					// stepped next to a human that did not move.
					Block_group _human = ESCAPE.SYSTEM.Main.main_static.data.block_group_list.human;
					bool _is_killer_near = false;
					foreach (Block _block in _human.block_list) {
						_is_killer_near = _is_killer_near || _block.current_block_base.is_killer_in_neighborhood();
					}
					if(_is_killer_near){
						ESCAPE.SYSTEM.Main.main_static.game_state_manager.game_over();
                    }
				}else if(this.block_group_type == ESCAPE.SYSTEM.Const.Data.Block_group_type.key){
					// With an empty lock_base_list the flag stays true, so the locked gates open
					// at once.
					bool _has_all_keys = true;
					foreach(Block_base _base in ESCAPE.SYSTEM.Main.main_static.data.block_base_list.lock_base_list){
						if(!_base.has_key()){_has_all_keys = false;}
					}
					if(_has_all_keys){
						bool _is_human_on_gate = false;
						foreach(Block_base _base in ESCAPE.SYSTEM.Main.main_static.data.block_base_list.locked_gate_list){
							// Every locked gate is opened, and the game clears if the human
							// already stands on any of them.
							_base.set_locked_gate(ESCAPE.SYSTEM.Const.Data.Block_base_state.empty);
							_is_human_on_gate = _is_human_on_gate || _base.has_human();
						}
						if(_is_human_on_gate){
							ESCAPE.SYSTEM.Main.main_static.game_state_manager.game_clear();
                        }
					}else{
						// If any lock lacks a key, all locked gates are closed again, so a key
						// leaving its lock shuts them after having opened them.
						foreach(Block_base _base in ESCAPE.SYSTEM.Main.main_static.data.block_base_list.locked_gate_list){
							_base.set_locked_gate(ESCAPE.SYSTEM.Const.Data.Block_base_state.gate_closed);
						}
					}
				}
			}

			/// <summary>
			/// A number group with no count left cannot move. Otherwise every block needs an
			/// existing neighbour in that direction that is_empty accepts for this group. The loop
			/// does not stop at the first failure, so each failing block logs its own message.
			/// </summary>
			public bool check_movability(ESCAPE.SYSTEM.Const.Data.Block_direction input_direction){
				bool _result = true;

				if(this.block_group_type == ESCAPE.SYSTEM.Const.Data.Block_group_type.number){
					if(current_count == 0){
						_result = false;
					}
				}

				if(_result){
					foreach (Block _block in this.block_list) {
						Block_base _neighbour = _block.get_neighbour(input_direction);
						if(_neighbour != null){
							if(!_neighbour.is_empty(this)){
								print("move faild: neighbour is non empty");
								_result = false;
							}
						}else{
							print("move faild: no neighbour");
							_result = false;
						}
					}
				}

				return _result;
			}
		}
	}
}
