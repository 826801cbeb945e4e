/*
 * initialize destroys every listed image immediately and empties the list. add_block_image then
 * copies the prefab, parents it here and records its Block_image. Program reads the list to draw
 * the board.
 */
using UnityEngine;
using System.Collections.Generic;
using ESCAPE.SYSTEM;

namespace ESCAPE.UI
{
	/// <summary>
	/// Makes the images of the cells and blocks from main.block_image_prefab, under itself.
	/// </summary>
	public class Block_image_list : MonoBehaviour {

		public Main main;
		public List<Block_image> block_image_list;

		public void initialize(){
			foreach (Block_image _block_image in block_image_list) {
				// Null entries are skipped.
				if(_block_image != null){DestroyImmediate(_block_image.gameObject);}
			}
			block_image_list.Clear();
		}

		public Block_image add_block_image(){
			GameObject _gameObject = (GameObject)Instantiate(main.block_image_prefab);
			_gameObject.transform.parent = this.transform;
			Block_image _block_image = _gameObject.GetComponent<Block_image>();
			block_image_list.Add(_block_image);
			return _block_image;
		}
	}
}
