namespace DataAccess.Enum
{
	/// <summary>
	/// 课题状态（英文名），值与 DataAccess.Model.Task.Enum.TaskStatus 中同义的状态相同：
	/// 审核通过 = 全教工作领导小组审核通过，已发布 = 已结题
	/// </summary>
	public enum TaskStatus
	{
		Passed = 3,
		Published = 6
	}
}
