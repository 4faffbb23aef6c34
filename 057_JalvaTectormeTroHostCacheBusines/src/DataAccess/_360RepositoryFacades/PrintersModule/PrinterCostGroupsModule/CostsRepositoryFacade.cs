/*
 * Serves legacy cost rows for a printer cost group from the 360 data. A unit of work factory is
 * resolved from the IoC container at construction, and each call creates a unit of work to load
 * the group by primary key. Results are converted through CostsExtensions, either as all rows or
 * as the single row for one paper size id.
 */
#region

using System;
using System.Collections.Generic;
using JalvaTec.tormeTro.Host._360.Domain.UnitOfWork;
using JalvaTec.tormeTro.Host.Cache.Business.DataAccess.Repositorio.Interfaces;
using JalvaTec.tormeTro.Host.Infra.Framework.IoC;

#endregion

namespace JalvaTec.tormeTro.Host.Cache.Business.DataAccess._360RepositoryFacades.PrintersModule.PrinterCostGroupsModule
{
    public class CostsRepositoryFacade : IRepositorioCosts
    {
        #region Private Members

        private readonly IHost360UnitOfWorkFactory _host360UnitOfWorkFactory;

        #endregion

        #region Construtor

        public CostsRepositoryFacade()
        {
            _host360UnitOfWorkFactory = IoC.GetInstance().Get<IHost360UnitOfWorkFactory>();
        }

        #endregion

        #region Public Members

        public List<Costs> RetrieveByGroupId( int groupID )
        {
            // Unlike RetrieveByGroupIDAndPaperSizeID, this method has no null check, so the group
            // id must exist for AsLegacyCosts to read the group's DefaultCost.
            return _host360UnitOfWorkFactory.Create().PrinterCostGroups.RetrieveByPrimaryKeyDC( groupID ).AsLegacyCosts();
        }

        public Costs RetrieveByGroupIDAndPaperSizeID( int groupID, int paperSizeId)
        {
            Costs costs = null;

            var _printerCostGroup = _host360UnitOfWorkFactory.Create().PrinterCostGroups.RetrieveByPrimaryKeyDC(groupID);

            // Returns null both when the group is missing and when AsLegacyCost finds no row for
            // the paper size. Passing -1 returns the group's default cost row.
            if(_printerCostGroup != null)
                costs = _printerCostGroup.AsLegacyCost(paperSizeId);

            return costs;
        }


        public int Insert( Costs obj ) {throw new NotImplementedException();}

        public void Remove() {throw new NotImplementedException();}

        public Costs Retrieve( int id ) {throw new NotImplementedException();}

        public List<Costs> RetrieveAll()
        {
            throw new NotImplementedException();
        }

        public void Update( Costs obj ) {throw new NotImplementedException();}

        #endregion
    }
}
