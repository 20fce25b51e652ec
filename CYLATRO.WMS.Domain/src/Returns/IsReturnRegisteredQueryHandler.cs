/*
 * Answers whether a return is registered by handing the query's return key and cancellation token
 * to the return-status repository and passing its boolean result back unchanged.
 */
using System.Threading;
using System.Threading.Tasks;
using CYLATRO.Framework.CQRS.Queries.Abstractions;
using CYLATRO.WMS.Domain.Contracts.Returns;
using CYLATRO.WMS.Domain.Contracts.Returns.Queries;

namespace CYLATRO.WMS.Domain.Returns
{
    public class IsReturnRegisteredQueryHandler
        : IQueryHandler<IsReturnRegisteredQuery, bool>
    {
        private readonly IReturnStatusRepository _returnStatusRepository;
        public IsReturnRegisteredQueryHandler(
            IReturnStatusRepository returnStatusRepository)
        {
            _returnStatusRepository = returnStatusRepository;
        }

        /// <inheritdoc />
        public async Task<bool> HandleAsync(
            IsReturnRegisteredQuery query,
            CancellationToken cancellationToken = default)
        {
            // ConfigureAwait(false) lets the method resume without the captured synchronization
            // context; no check or mapping is added to the repository's answer.
            return await _returnStatusRepository.IsReturnRegisteredAsync(query.ReturnKey, cancellationToken)
                                                .ConfigureAwait(false);
        }
    }
}
