/*
 * Gathers the board's cell grid and its block groups in one component, and holds two lists logging
 * moved groups and their move directions.
 */
using UnityEngine;
using System.Collections.Generic;

namespace ESCAPE{
	namespace DATA{

		public class Data : MonoBehaviour {

			public List<Block_group> move_log_block_group;
			public List<ESCAPE.SYSTEM.Const.Data.Block_direction> move_log_direction;

			public Block_base_list block_base_list;
			public Block_group_list block_group_list;

			void Start(){
			
			}

			public void undo(){

			}
			
			public void reset(){
			
			}
			
			public void check_key(){
				
			}
			
			public void check_killer(){
				
			}

		}
	}
}
