using Excel_Utilities;

namespace PelriRia.TablesMaster.Engine
{
    /// <summary> Объект этого перечисления указывает где вывести результат работы плагина.
    /// </summary>
	public enum placement
	{
		/// <summary> В новом листе.
		/// </summary>
		NEWSHEET,

		/// <summary> В новой книге.
		/// </summary>
		NEWBOOK,

		/// <summary> В каждую найденную таблицу.
		/// </summary>
		EACHPLACE
	}
}
