using UnityEngine;

namespace TypoStory
{
	/// <summary>
	/// Clone un filtre de mesh vers un autre filtre de mesh
	/// </summary>
	[AddComponentMenu("TypoStory/ShareMesh")]
	[ExecuteInEditMode]
	public class ShareMesh : MonoBehaviour 
	{
		public MeshFilter master;
		public MeshFilter slave;

		/// <summary>
		/// Runs every frame, edit mode included, so the slave keeps following the master whenever
		/// its mesh is swapped.
		/// </summary>
		private void Update()
		{
			if(slave == null)
				return;

			if(master == null)
				return;

			slave.sharedMesh = master.sharedMesh;
		}
	}
}
