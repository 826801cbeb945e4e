/*
 * Keeps the block groups of a level: the human group in its own field, the numbered groups in
 * block_group_list, and the currently selected group. add_block_to_group places blocks by group
 * number and creates the group on first use. Each finished move is recorded in two parallel lists
 * that undo pops together and reset empties.
 */
using UnityEngine;
using System.Collections.Generic;

using ESCAPE.UI;

namespace ESCAPE
{
	using SYSTEM;

	namespace DATA
	{

		public class Block_group_list : MonoBehaviour {

			public Block_group human;
			public List<Block_group> block_group_list;
			public Block_group selected_group;

			/// <summary>
			/// Entry i of each list describes the same move, so the two lists are always appended
			/// and removed together.
			/// </summary>
			public List<Block_group> moved_group_list;
			public List<ESCAPE.SYSTEM.Const.Data.Block_direction> moved_direction_list;

			public Block_group_list(){
				
			}

			void Start(){
				
			}

			// Update is called once per frame
			void Update () {
				
			}

			/// <summary>
			/// Destroys the previous groups and the human, then builds a fresh human group that is
			/// kept out of block_group_list.
			/// </summary>
			public void initialize(){

				for(int i = 0;i<this.block_group_list.Count;i++){
					if(block_group_list[i] != null){
						DestroyImmediate(block_group_list[i].gameObject);
					}
				}

				block_group_list.Clear();
				if(this.human != null){
					DestroyImmediate(this.human.gameObject);
				}
				Block_group _block_group = this.add_block_group();
				_block_group.gameObject.name = "human";
				_block_group.block_group_type = ESCAPE.SYSTEM.Const.Data.Block_group_type.human;
				this.human = _block_group;
				this.selected_group = null;

				this.moved_group_list = new List<Block_group>();
			}

			public Block_group add_block_group(){
				GameObject _block_group_gameObject = new GameObject();
				Block_group _block_group = _block_group_gameObject.AddComponent<Block_group>();
				_block_group_gameObject.transform.parent = this.transform;
				_block_group.animation_loop = _block_group_gameObject.AddComponent<UI_animation_loop>();
				return _block_group;
			}

			public bool has_block_group(int input_int){
				bool _result = false;
				if(this.get_block_group(input_int) != null){
					_result = true;
				}
				return _result;
			}

			/// <summary>
			/// Linear scan with no early exit, so if two groups shared a number the last one found
			/// would be returned; add_group_if_null keeps numbers unique.
			/// </summary>
			public Block_group get_block_group(int input_int){
				Block_group _result = null;
				for(int i = 0; i < this.block_group_list.Count;i++){
					if(block_group_list[i] != null){
						if(block_group_list[i].group_no == input_int){
							_result = block_group_list[i];
						}
					}
				}

				return _result;
			}

			public void add_group_if_null(int input_int){
				print("creating group: "+input_int);
				if(!this.has_block_group(input_int)){
					Block_group _block_group = this.add_block_group();
					_block_group.group_no = input_int;
					_block_group.gameObject.name = "group "+input_int;
					block_group_list.Add(_block_group);
				}

			}

			/// <summary>
			/// Deselecting the old group first keeps at most one group in the selected state.
			/// </summary>
			public void select_group(Block_group input_group){
				if(this.selected_group != null){
					this.selected_group.change_state(ESCAPE.SYSTEM.Const.Data.Block_group_state.none);
				}
				this.selected_group = input_group;
				this.selected_group.change_state(ESCAPE.SYSTEM.Const.Data.Block_group_state.selected);
			}

			public void move_end(ESCAPE.SYSTEM.Const.Data.Block_direction input_direction){
				this.moved_direction_list.Add(input_direction);
				this.moved_group_list.Add(this.selected_group);
				
				this.selected_group.move_end(input_direction);

			}

			public void add_block_to_group(Block_base input_base, int input_int){
				this.add_group_if_null(input_int);
				Block_group _block_group = this.get_block_group(input_int);
				if(_block_group != null){
					_block_group.add_block(input_base);
				}
			}

			/// <summary>
			/// Once every group is back at its start, the per-group checks run again so gate and
			/// key states match the restored layout; the human group is checked first.
			/// </summary>
			public void reset(){
				human.reset();
				foreach(Block_group _block_group in block_group_list){
					_block_group.reset();
				}

				human.check_after_move();
				foreach(Block_group _block_group in block_group_list){
					_block_group.check_after_move();
				}

				this.moved_direction_list.Clear();
				this.moved_group_list.Clear();
			}

			/// <summary>
			/// Reverses the last logged move by moving that group the opposite way; a group logged
			/// as moving left moves right. It calls the group's move_end directly rather than
			/// this.move_end, so the reversal is not logged itself, and then both last entries are
			/// dropped. Returns false when nothing is logged.
			/// </summary>
			public bool undo(){

				bool _result = false;
				if(this.moved_group_list.Count > 0){
					_result = true;

					selected_group.change_state(ESCAPE.SYSTEM.Const.Data.Block_group_state.none);
					
					selected_group = this.moved_group_list[this.moved_group_list.Count-1];
					selected_group.move_end(ESCAPE.SYSTEM.Const.Data.get_opposite_direction(
						this.moved_direction_list[this.moved_direction_list.Count-1]));
					
					selected_group.change_state(ESCAPE.SYSTEM.Const.Data.Block_group_state.selected);
					
					this.moved_direction_list.RemoveAt(this.moved_direction_list.Count-1);
					this.moved_group_list.RemoveAt(this.moved_group_list.Count-1);
				}
				return _result;
			
			}

		}
	}
}
