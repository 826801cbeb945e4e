/*
 * Represents one cell of the grid. It stores its x/y position, its type and lock state, its
 * neighbours, the Block currently on it and a Block_image for the cell. Setup takes two calls:
 * initialize sets position and neighbours, then initialize_image sets type, state and the image.
 * During play, blocks register with set_current_block and are removed with reset. The query
 * methods report whether a group can enter, whether the cell holds a human, a key or any block,
 * whether a killer is next to it, and whether exactly one selected group touches it.
 */
using System.Collections.Generic;
using UnityEngine;

namespace ESCAPE.DATA
{
    public class Block_base:MonoBehaviour
    {
        // position_x position_y  で位置のデータベースを表す。非表示

        //*****************************
        public     ESCAPE.SYSTEM.Const.Data.Block_base_type block_base_type;
        public     ESCAPE.SYSTEM.Const.Data.Block_base_state block_base_state;

        public  int position_x;
        public  int position_y;

        /// <summary>
        /// Indexed through direction_to_int. Entries can be null; the neighbourhood checks skip
        /// null entries.
        /// </summary>
        public  List<Block_base>    neighbours;       //このセルの隣接セル //左右上の順

        //null の時は 透明
        public ESCAPE.UI.Block_image current_block_image;

        //******************************************************
        //データ構造
        //******************************************************
        [SerializeField]
        private Block current_block;
        //******************************************************
        //初期化
        //******************************************************
        void Start () {
	    	
        }
        void Update () {
	    	
        }
        //******************************************************
        // 初期設定  
        //******************************************************
        public void initialize(
            int input_x,
            int input_y,
            List<Block_base> input_neighbours)
        {
            position_x = input_x;
            position_y = input_y;
            neighbours = input_neighbours;

            // Names the GameObject after its coordinates, for example "x:2| y:3". The is_empty log
            // messages print this name.
            name = "x:" + input_x + "| y:" + input_y;
        }
        public void initialize_image(
            ESCAPE.SYSTEM.Const.Data.Block_base_type input_block_base_type,
            ESCAPE.SYSTEM.Const.Data.Block_base_state input_block_base_state
            )
        {
            block_base_type = input_block_base_type;
            block_base_state = input_block_base_state;

            // Reuses an existing image, so repeated calls do not request more images from the
            // list.
            if (current_block_image ==null)
            {
                current_block_image =
                    ESCAPE.SYSTEM.Main.main_static.block_image_list.add_block_image();
            }
            current_block_image.reset(this);
        }

        public void reposition ()
        {
            if (current_block_image != null){
                // A cell without an image is silently skipped.
                current_block_image.reposition (this);
            }
        }

        //******************************************************
        //実行時
        //******************************************************
        /// <summary>
        /// 中身を削除する。非表示
        /// </summary>
        public void reset()
        {
            // Also clears the block's pointer back to this cell, so neither side still references
            // the other.
            if (current_block!= null) {
                current_block.current_block_base = null;
            }
            current_block = null;
        }
        /// <summary>
        /// 中身をセットする
        /// </summary>
        public void set_current_block(Block input_block)
        {
            // Links only this side; Block.reset sets the block's own current_block_base before
            // calling this.
            current_block = input_block;
        }
        /// <summary>
        /// カギかかり状態を変更する
        /// </summary>
        public void set_locked_gate(ESCAPE.SYSTEM.Const.Data.Block_base_state input_state)
        {
            block_base_state = input_state;
            // Relies on initialize_image having created the image first.
            current_block_image.change_gate_image();
        }

        //******************************************************
        //便利機能
        //******************************************************
        /// <summary>
        /// 指定された方向の Cell　を返す
        /// </summary>
        /// <returns></returns>
        public Block_base get_neighbour(ESCAPE.SYSTEM.Const.Data.Block_direction input_direction)
        {
            // The index must be valid for neighbours; is_selected_group_in_neighborhood reads
            // indices 0 to 3.
            int neighbour_index = ESCAPE.SYSTEM.Const.Data.direction_to_int(input_direction);
            return neighbours[neighbour_index];
        }
        /// <summary>
        /// _groupと、blockを持っていて、blockステートが何もないかをかえす
        /// closelocked は True or False
        /// </summary>
        /// <returns></returns>
        public bool is_empty(Block_group input_group)
        {
            // Two independent checks, each of which can make the result false. The first is a
            // block of another group standing here. The second is a cell marked non_empty. A block
            // of input_group itself does not block, so a group can move into cells it already
            // covers.
            bool is_true = true;
            if (current_block != null &&
                current_block.current_group != input_group)
            {
                print("a block is on " + this.name);
                is_true = false;
            }
            if (block_base_state == ESCAPE.SYSTEM.Const.Data.Block_base_state.non_empty)
            {
                
                print(this.name + " is non empty");
                is_true = false;
            }
            return is_true;
        }
        /// <summary>
        /// I have a human.
        /// </summary>
        /// <returns></returns>
        public bool has_human()
        {
            bool is_true = false;
            // Reads the group through the block, so any block placed here needs current_group set.
            if (current_block != null && current_block.current_group.block_group_type == ESCAPE.SYSTEM.Const.Data.Block_group_type.human)
                is_true = true;
            return is_true;
        }
        /// <summary>
        /// I have a key.
        /// </summary>
        /// <returns></returns>
        public bool has_key()
        {
            bool is_true = false;
            if (current_block != null && current_block.current_group.block_group_type == ESCAPE.SYSTEM.Const.Data.Block_group_type.key)
                is_true = true;
            return is_true;
        }
        /// <summary>
        /// I have a block.
        /// </summary>
        /// <returns></returns>
        public bool has_block()
        {
            bool is_true = false;
            if (current_block != null)
                is_true = true;
            return is_true;
        }
        /// <summary>
        /// is_killer_in_neighborhood 
        /// </summary>
        /// <returns></returns>
        public bool is_killer_in_neighborhood()
        {
            bool is_true = false;
            // Checks every neighbour without stopping early; one killer anywhere is enough.
            foreach (Block_base block_base in neighbours)
            {
                if (block_base != null &&
                    block_base.current_block != null &&
                    block_base.current_block.current_group.block_group_type == ESCAPE.SYSTEM.Const.Data.Block_group_type.killer)
                {
                    is_true = true;
                }
            }
            return is_true;
        }
        /// <summary>
        /// is_selected_group_in_neighborhood 
        /// </summary>
        public ESCAPE.SYSTEM.Const.Data.Block_direction is_selected_group_in_neighborhood()
        {
           ESCAPE.SYSTEM.Const.Data.Block_direction return_direction = ESCAPE.SYSTEM.Const.Data.Block_direction.none;

            int count = 0;
            // For example, one selected neighbour at index 2 returns int_to_direction(2). Selected
            // groups on two sides make count 2, and the result falls back to none. No selected
            // neighbour also gives none.
            for (int i = 0; i < 4; i++)
            {
                if (neighbours[i] != null &&
                    neighbours[i].current_block != null &&
                    neighbours[i].current_block.current_group.block_group_state == ESCAPE.SYSTEM.Const.Data.Block_group_state.selected )
                {
                    return_direction = ESCAPE.SYSTEM.Const.Data.int_to_direction(i);
                    count++;
                }
            }
            if (count>1)
            {
                return_direction = ESCAPE.SYSTEM.Const.Data.Block_direction.none;
            }
            return return_direction;
        }
    }
}
