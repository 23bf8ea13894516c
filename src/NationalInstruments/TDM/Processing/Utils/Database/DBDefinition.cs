/*
 * Collects database entities in the order they are added and picks out the ones that apply to one
 * database type.
 */
using System.Collections.Generic;
using System.Linq;


namespace NationalInstruments.TDM.Processing.Utils.Database
{
	public class DBDefinition
	{
		public DBDefinition()
		{
			Entities = new List<DBEntity>();
		}

		public List<DBEntity> Entities { get; private set; }

		public List<DBEntity> GetEntities(DBType dbType)
		{
			// An entity whose DbTypeRestriction is null passes for every DBType, so the result is
			// the unrestricted entities plus those restricted to dbType, in list order.
			var enities = from e in Entities where e.DbTypeRestriction == null || e.DbTypeRestriction.Value == dbType select e;

			return enities.ToList();
		}

		public void AddEntity(DBEntity entity)
		{
			Entities.Add(entity);
		}
	}
}
