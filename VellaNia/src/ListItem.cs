using System.Drawing;

namespace VellaNia
{
	/// <summary> Summary description for ListItem. </summary>
	internal class ListItem
	{
		/// <summary> スキャンを行った月日の値 </summary>
		private long date;

		/// <summary> スキャンした中の日付ごとに分けられたデータ </summary>
		private SolidBrush [] data;

		/// <summary> コンストラクタ </summary>
		/// <param name= "date">long型の値</param>
		/// <param name= "data">各データをblue、white、blackに分けたもの</param>
		public ListItem(long date, SolidBrush [] data)
		{
			// The array is kept by reference, so changes made by the caller show through Data.
			this.date = date;
			this.data = data;
		}

		/// <summary> スキャンした月と日を示すdate </summary>
		public long Date { get {return date;}}

		/// <summary> 各ブラシの格納した配列 </summary>
		public SolidBrush [] Data {get {return data;}}
	}
}
