namespace FenteRio
{
	/// <summary>
	/// The server the client talks to when service_info names none (web.get_sever_url__inner).
	/// </summary>
	public enum eServerURL
	{
		Develop_External,
		JongHoon_Internal,
		JeongUk_Internal,
		QA_Test_Server,
		Japan_Test_Server,
		Indonesia_Open_Server,
		Indonesia_Test_Server,
		Pridaro_Open_Server,
	}
}
