// Stand-in for the game's server: the jobs (graduates) methods — merge (grow) and sale.
using System.Linq;
using Newtonsoft.Json.Linq;

namespace GameServer
{
	public partial class Server
	{
		void RegisterJob()
		{
			Methods["job/musume/grow"] = GrowJob;
			Methods["job/musume/sale"] = SaleJobs;
		}

		static JObject FindJob(JObject user, string unique)
		{
			return (JObject)user["job_musume"].FirstOrDefault(j => (string)j["musume_unique"] == unique);
		}

		static bool InFormation(JObject user, string unique)
		{
			return user["formation"].Values<string>().Contains(unique);
		}

		// data [base, material]: the material goes into the base (one more growth, each parameter the larger of the two)
		// for (grow of both + 1) x 10,000 money, as the merge screen shows
		JObject GrowJob(Call c)
		{
			JObject user = c.User, job = FindJob(user, (string)c.Data[0]), material = FindJob(user, (string)c.Data[1]);
			if (job == null || material == null || job == material)
				return Error("rc_job_not_find", "職業が見つかりません");
			if (InFormation(user, (string)material["musume_unique"]))
				return Error("rc_job_use_formation", "編成中の職業は素材にできません");
			int cost = ((int)job["job_grow"] + (int)material["job_grow"] + 1) * 10000;
			JToken money = user["item"].FirstOrDefault(i => (int)i["item_id"] == 999);
			if (money == null || (int)money["num"] < cost)
				return Error("rc_not_enough", "お金が足りません");
			money["num"] = (int)money["num"] - cost;
			job["job_grow"] = (int)job["job_grow"] + 1;
			for (int p = 1; p <= 5; p++)
				job["param_" + p] = System.Math.Max((int)job["param_" + p], (int)material["param_" + p]);
			material.Remove();
			return new JObject { ["job_musume_grow_result"] = new JObject { ["after"] = job.DeepClone() } };
		}

		// data [uniques…]: the jobs are parted with; each gives its job's sellpoint in points (item 997)
		JObject SaleJobs(Call c)
		{
			JObject user = c.User;
			JObject[] jobs = c.Data.Select(u => FindJob(user, (string)u)).ToArray();
			if (jobs.Length == 0 || jobs.Contains(null))
				return Error("rc_job_not_find", "職業が見つかりません");
			if (jobs.Any(j => InFormation(user, (string)j["musume_unique"])))
				return Error("rc_job_use_formation", "編成中の職業とは別れられません");
			int points = jobs.Sum(j => (int?)Table("job").FirstOrDefault(r => (int)r["ID"] == (int)j["job_id"])?["sellpoint"] ?? 0);
			foreach (JObject j in jobs)
				j.Remove();
			AddItem(user, 997, points);
			return new JObject { ["job_musume_sale_result"] = new JObject { ["reward"] = new JArray(new JObject { ["item_id"] = 997, ["num"] = points }) } };
		}
	}
}
