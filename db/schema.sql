-- The payment gateway's products and the priority order each dealer saved for them, with the two procedures
-- that the Fund Allocation Settings page calls, as functions.
create table if not exists tbl_PGProducts (
    nProductCode int primary key,
    sProductName varchar(50) not null,
    cActive char(1) not null default 'Y'
);

-- sPriority holds each product's digit in priority order; product 100 stands as '1'.
create table if not exists tbl_PGPrioritySettings (
    sUserId varchar(20) not null,
    sGroupId varchar(20) not null,
    sPriority varchar(20) not null,
    primary key (sUserId, sGroupId)
);

insert into tbl_PGProducts values
    (100, 'Equity', 'Y'), (2, 'Derivatives', 'Y'), (3, 'Currency', 'Y'), (4, 'Commodity', 'Y'), (5, 'Mutual Funds', 'N')
on conflict do nothing;

create or replace function stp_GetPGPrioritySettings(p_user text, p_active text, p_group text)
returns table ("nProductCode" int, "sProductName" varchar) as $$
    select p.nProductCode, p.sProductName
    from tbl_PGProducts p
    cross join lateral (select case when p.nProductCode = 100 then '1' else p.nProductCode::text end as digit) d
    left join tbl_PGPrioritySettings s on s.sUserId = p_user and s.sGroupId = p_group
    where p.cActive = p_active
    order by nullif(strpos(coalesce(s.sPriority, ''), d.digit), 0) nulls last, d.digit
$$ language sql;

create or replace function stp_InsertPGPrioritySettings(p_user text, p_group text, p_priority text)
returns void as $$
    insert into tbl_PGPrioritySettings values (p_user, p_group, p_priority)
    on conflict (sUserId, sGroupId) do update set sPriority = excluded.sPriority
$$ language sql;
