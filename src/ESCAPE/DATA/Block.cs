/*
 * Represents one movable block on the grid. It remembers its group, the Block_base it started on
 * and the one it occupies now, and it owns a Block_image for display. reset puts it back on its
 * starting base, registers it there, and creates its image from the shared block image list on
 * first use. A move takes two calls: move_end_prepare picks the neighbouring base in a direction,
 * then move_end adopts that base and repositions the image.
 */
using UnityEngine;
using ESCAPE.UI;

namespace ESCAPE.DATA
{
    //一つ分のブロック
    public class Block:MonoBehaviour
    {
        public Block_group current_group;
        public Block_base  initial_block_base;
        public Block_base current_block_base;

        //普通にスライドさせる
        public Block_base next_block_base;

        //*******************************************
        //Blocks
        //*******************************************

        public Block_image current_block_image;
        //null の時は 透明

        void Start () {
        }

        void Update () {
        }

        //******************************************************
        // 初期設定
        //******************************************************
        public void initialize(Block_group input_group, Block_base input_base)
        {
            current_group = input_group;
            // initialize only stores the starting base. current_block_base is set later by reset,
            // so reset must run before get_neighbour or any move.
            initial_block_base = input_base;
        }
        /// <summary>
        /// 初期位置に戻る
        /// </summary>
        public void reset()
        {
            current_block_base = initial_block_base;
            current_block_base.set_current_block(this);
            // The image is requested only the first time; later resets reuse the same image.
            if (current_block_image == null)
            {
                current_block_image =
                ESCAPE.SYSTEM.Main.main_static.block_image_list.add_block_image();
            }
            // reset registers the block on its base first, so the image is reset against a block
            // that is already placed.
            current_block_image.reset(this);
        }
        //******************************************************
        //実行時
        //******************************************************
        /// <summary>
        /// 上下左右どのブロックか
        /// </summary>
        /// <returns></returns>
        public Block_base get_neighbour(
            ESCAPE.SYSTEM.Const.Data.Block_direction input_direction
            )
        {
            return current_block_base.get_neighbour(input_direction);
        }
        /// <summary>
        /// next_block_base　を次に移動させたい場所にセットする
        /// </summary>
        /// <param name="input_direction"></param>
        public void move_end_prepare(ESCAPE.SYSTEM.Const.Data.Block_direction input_direction)
        {
            // Nothing moves yet; the target is only remembered until move_end.
            next_block_base =
               current_block_base.get_neighbour(input_direction);
        }
        /// <summary>
        /// next_block_base　の場所に移動する
        /// </summary>
        public void move_end()
        {
            // Only the block's own reference changes here. The current_block fields of the old and
            // new bases are not touched by this method.
            current_block_base = next_block_base;
            next_block_base = null;
            
            current_block_image. reposition (current_block_base);
        }

        //バグ対策
        private void OnDestroy()
        {
            // The image lives on a separate GameObject, so it is destroyed together with the
            // block.
            if (current_block_image!= null)
            {
                Destroy(current_block_image.gameObject);
            }
        }
    }
}
