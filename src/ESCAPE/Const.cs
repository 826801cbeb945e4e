/*
 * Shared enums for groups, cells, directions, game state and UI level display, plus static
 * conversions between them, integer codes and input vectors. The integer codes in these
 * conversions are explicit mappings and do not follow the enums' underlying values.
 */
using UnityEngine;

namespace ESCAPE{
	namespace SYSTEM{

		public class Const{
			public class Data{

				public enum Block_group_state{
					none,
					selected,
					moving,
				}

				public enum Block_group_type{
					normal,
					killer,
					number,
					key,
					human,
				}

				public enum Game_result{
					good,
					fantastic,
					perfect,
				}
				
				public enum Block_base_state{
					empty,
					gate_closed,
					non_empty,
				};
				
				public enum Block_base_type{
					empty,
					wall,
					lock_base,
					gate,
					locked_gate,
				}
				
				public enum Block_direction{
					none,
					left,
					right,
					up,
					down,
				}
				
				public enum Game_state{
					initializing,
					play,
					moving_block,
					game_over,
					game_claer,
					time_out,
					dan_stage_clear,
				}

				//CONVERT function
				public static Block_group_type int_to_block_group_type(int input_int){
					// Codes 0 to 3 map to normal, killer, number and key; any other value gives
					// normal, so no code produces human.
					Block_group_type _result = Block_group_type.normal;
					if(input_int == 0){_result = Block_group_type.normal;}
					else if(input_int == 1){_result = Block_group_type.killer;}
					else if(input_int == 2){_result = Block_group_type.number;}
					else if(input_int == 3){_result = Block_group_type.key;}
					return _result;
				}

				public static int direction_to_int(Block_direction input_direction){

					// left, right, up and down map to 0 to 3. none also gives 0, so none read back
					// through int_to_direction becomes left.
					int _result = 0;
					if(input_direction == Block_direction.left){_result = 0;}
					else if(input_direction == Block_direction.right){_result = 1;}
					else if(input_direction == Block_direction.up){_result = 2;}
					else if(input_direction == Block_direction.down){_result = 3;}
					return _result;
				}

				public static Block_direction int_to_direction(int input_int){
					
					// Reverses direction_to_int; any code outside 0 to 3 gives none.
					Block_direction _result = Block_direction.none;
					if(input_int == 0){_result = Block_direction.left;}
					else if(input_int == 1){_result = Block_direction.right;}
					else if(input_int == 2){_result = Block_direction.up;}
					else if(input_int == 3){_result = Block_direction.down;}
					return _result;
				}

				public static Block_direction get_opposite_direction(Block_direction input_direction){
					
					// none maps to none.
					Block_direction _result = Block_direction.none;
					if(input_direction == Block_direction.left){_result = Block_direction.right;}
					else if(input_direction == Block_direction.right){_result = Block_direction.left;}
					else if(input_direction == Block_direction.up){_result = Block_direction.down;}
					else if(input_direction == Block_direction.down){_result = Block_direction.up;}
					return _result;
				}
				
				public static Block_direction vector3_to_direction(Vector3 input_vector, float threshold){
					
					// The larger axis wins and must also exceed threshold: (3, -1) with threshold
					// 2 gives right, and (0.5, 0.2) with threshold 1 gives none. When |x| equals
					// |y| the vertical branch decides, so (2, -2) with threshold 1 gives down.
					Block_direction _result = Block_direction.none;
					if(Mathf.Abs(input_vector.x) > Mathf.Abs(input_vector.y)){
						if(Mathf.Abs(input_vector.x) > threshold){
							if(input_vector.x > 0){
								_result = Block_direction.right;
							}else{
								_result = Block_direction.left;
							}
						}
					}else{
						if(Mathf.Abs(input_vector.y) > threshold){
							if(input_vector.y > 0){
								_result = Block_direction.up;
							}else{
								_result = Block_direction.down;
							}
						}
					}
					return _result;
				}

				public static Ui.Level_state result_to_level_state(Game_result input_result){
					// perfect, fantastic and good map to Three, Two and One; Locked is never
					// returned.
					Ui.Level_state _result = Ui.Level_state.Zero;
					if(input_result == Game_result.perfect){
						_result = Ui.Level_state.Three;
					}else if(input_result == Game_result.fantastic){
						_result = Ui.Level_state.Two;
					}else if(input_result == Game_result.good){
						_result = Ui.Level_state.One;
					}
					return _result;
				}
			}

			
			public class Ui{

				public enum Level_state{
					Locked,
					Zero,
					One,
					Two,
					Three,
				}

			}
		}
	}
}
