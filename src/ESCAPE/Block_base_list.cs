/*
 * Builds and owns a grid of Block_base components, one child GameObject per cell, stored row by
 * row in block_base_list. get_block_base turns (x, y) into a list index and returns null off the
 * grid, and initialize relies on that null for edge neighbours. calculate_bound reads the per-row
 * flags in is_wall_line_list to derive a vertical center and extents, while reposition and reset
 * pass the call to every cell.
 */
using UnityEngine;
using System.Collections.Generic;

namespace ESCAPE{
	namespace DATA{
		public class Block_base_list : MonoBehaviour {

			public List<Block_base> block_base_list;
			public List<Block_base> lock_base_list;
			public List<Block_base> locked_gate_list;
			/// <summary>
			/// One flag per row, indexed by y. initialize clears it, so it must be refilled with an
			/// entry for each row before the counting methods or calculate_bound read it.
			/// </summary>
			public List<bool> is_wall_line_list = new List<bool>();

			public int max_x;
			public int max_y;
			public float top;
			public float bottom;

			public float block_base_center_x;
			public float block_base_center_y;
			public float center_to_top_length;
			public float center_to_bottom_length;

			void Start(){

			}

			// Update is called once per frame
			void Update () {

				}

			public void initialize(int input_max_x, int input_max_y){
				// Old cells are destroyed before the list is cleared; the null check skips entries
				// whose objects are already gone.
				foreach (Block_base _block_base in block_base_list) {
					if(_block_base != null){DestroyImmediate(_block_base.gameObject);}
				}
				block_base_list.Clear();

				lock_base_list.Clear();
				locked_gate_list.Clear();
				is_wall_line_list.Clear();

				max_x = input_max_x;
				max_y = input_max_y;

				for(int i_y = 0; i_y < max_y; ++i_y){
					for(int i_x = 0; i_x < max_x; ++i_x){
						GameObject _gameObject = new GameObject();
						_gameObject.transform.parent = this.transform;
						Block_base _block_base = _gameObject.AddComponent<Block_base>();
						block_base_list.Add(_block_base);
					}
				}
				// This is a second pass because a cell's neighbours can only be looked up once
				// every cell exists. Neighbours are passed in the order x-1, x+1, y-1, y+1, and
				// off-grid ones are null, so a corner cell gets two nulls.
				for(int i_y = 0; i_y < max_y; ++i_y){
					for(int i_x = 0; i_x < max_x; ++i_x){
						Block_base _block_base = get_block_base(i_x, i_y);
						List<Block_base> _neighbour_group_list = new List<Block_base>();

						_neighbour_group_list.Add(get_block_base(i_x-1, i_y));
						_neighbour_group_list.Add(get_block_base(i_x+1, i_y));
						_neighbour_group_list.Add(get_block_base(i_x, i_y-1));
						_neighbour_group_list.Add(get_block_base(i_x, i_y+1));

						_block_base.initialize(i_x, i_y, _neighbour_group_list);
					}
				}
			}

			/// <summary>
			/// Counts consecutive true flags starting from row 0 and stops at the first false;
			/// flags true, true, false, true give 2.
			/// </summary>
			public int non_wall_line_from_top(){
				int count = 0;
				for(int i = 0;i<max_y;i++){
					if(is_wall_line_list[i] == true){
						count++;
					}else{
						break;
					}
				}
				return count;
			}

			public int non_wall_line_from_bottom(){
				int count = 0;
				for(int i = max_y-1;i>=0;i--){
					if(is_wall_line_list[i] == true){
						count++;
					}else{
						break;
					}
				}
				return count;
			}

			/// <summary>
			/// Row-major index x + y * max_x; with max_x = 4, (1, 2) maps to 9.
			/// </summary>
			public Block_base get_block_base(int x, int y){
				Block_base _block_base = null;
				if(0 <= x && x < max_x && 0 <= y && y < max_y){
					_block_base = block_base_list[x + y * max_x];
				}
				return _block_base;
			}

			public void calculate_bound(){
				this.block_base_center_x = 224f;

				this.top = this.non_wall_line_from_top();
				this.bottom = this.non_wall_line_from_bottom();
				// With max_y = 8, top = 1 and bottom = 2: center = 3.5, center_y = 224,
				// center_to_top = 224 - 64 = 160, length = 5 * 64 = 320, center_to_bottom = 160.
				float _center = (this.top + max_y - this.bottom) / 2f;
				this.block_base_center_y = _center * 64f;
				// The cap only shifts the split: the top share shrinks and the bottom share grows
				// by the same amount, so their sum stays the full length.
				if(this.block_base_center_y > 256f){
					this.block_base_center_y = 256f;
				}

				this.center_to_top_length = this.block_base_center_y - this.top * 64f;

				float _length = (this.max_y - this.top - this.bottom)*64f;
				this.center_to_bottom_length = _length - this.center_to_top_length;
			}

			public void reposition(){
				foreach (Block_base _block_base in block_base_list) {
					_block_base.reposition();
				}

			}
			public void reset(){
				foreach (Block_base _block_base in block_base_list) {
					_block_base.reset();
				}
			}


		}
	}
}
