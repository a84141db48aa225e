/*
 * Stand-in for the native LibnidsCPP.dll that Libnids.cs imports: the eight functions it calls,
 * handed on to Debian's libnids. The structs below follow the C# field order of struct.cs and
 * NIDS_PRM.cs, and are copied field by field to and from libnids's own.
 */
#include <arpa/inet.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <nids.h>

struct cs_half_stream
{
    char state, collect, collect_urg;
    char *data;
    int offset, count, count_new, bufsize, rmem_alloc, urg_count;
    u_int acked, seq, ack_seq, first_data_seq;
    char urgdata, count_new_urg, urg_seen;
    u_int urg_ptr;
    u_short window;
    struct skbuff *list, *listtail;
};

struct cs_tcp_stream
{
    struct tuple4 addr;
    char nids_state;
    struct lurker_node *listeners;
    struct cs_half_stream client, server;
    struct tcp_stream *next_node, *prev_node;
    int hash_index;
    struct tcp_stream *next_time, *prev_time;
    int read;
    struct tcp_stream *next_free;
};

struct cs_nids_prm
{
    int n_tcp_streams, n_hosts;
    char *device;
    int sk_buff_size, dev_addon;
    void (*syslog) ();
    int syslog_level, scan_num_hosts, scan_delay, scan_num_ports;
    void (*no_mem) (char *);
    int (*ip_filter) ();
    char *pcap_filter;
    int promisc, one_loop_less;
};

typedef void (*cs_tcp_handler) (struct cs_tcp_stream *, void *);

static cs_tcp_handler tcp_handler;
static struct tcp_stream *running_stream;

int N_init(void)
{
    return nids_init();
}

void N_Run(void)
{
    nids_run();
}

void N_GetParams(struct cs_nids_prm *out)
{
    out->n_tcp_streams = nids_params.n_tcp_streams;
    out->n_hosts = nids_params.n_hosts;
    out->device = nids_params.device;
    out->sk_buff_size = nids_params.sk_buff_size;
    out->dev_addon = nids_params.dev_addon;
    out->syslog = nids_params.syslog;
    out->syslog_level = nids_params.syslog_level;
    out->scan_num_hosts = nids_params.scan_num_hosts;
    out->scan_delay = nids_params.scan_delay;
    out->scan_num_ports = nids_params.scan_num_ports;
    out->no_mem = nids_params.no_mem;
    out->ip_filter = nids_params.ip_filter;
    out->pcap_filter = nids_params.pcap_filter;
    out->promisc = nids_params.promisc;
    out->one_loop_less = nids_params.one_loop_less;
}

void N_SetParams(struct cs_nids_prm in)
{
    nids_params.n_tcp_streams = in.n_tcp_streams;
    nids_params.n_hosts = in.n_hosts;
    nids_params.device = in.device;
    nids_params.sk_buff_size = in.sk_buff_size;
    nids_params.dev_addon = in.dev_addon;
    nids_params.syslog = in.syslog;
    nids_params.syslog_level = in.syslog_level;
    nids_params.scan_num_hosts = in.scan_num_hosts;
    nids_params.scan_delay = in.scan_delay;
    nids_params.scan_num_ports = in.scan_num_ports;
    nids_params.no_mem = in.no_mem;
    nids_params.ip_filter = in.ip_filter;
    nids_params.pcap_filter = in.pcap_filter;
    nids_params.promisc = in.promisc;
    nids_params.one_loop_less = in.one_loop_less;
}

static void copy_half(struct cs_half_stream *to, const struct half_stream *from)
{
    to->state = from->state;
    to->collect = from->collect;
    to->collect_urg = from->collect_urg;
    to->data = from->data;
    to->offset = from->offset;
    to->count = from->count;
    to->count_new = from->count_new;
    to->bufsize = from->bufsize;
    to->rmem_alloc = from->rmem_alloc;
    to->urg_count = from->urg_count;
    to->acked = from->acked;
    to->seq = from->seq;
    to->ack_seq = from->ack_seq;
    to->first_data_seq = from->first_data_seq;
    to->urgdata = from->urgdata;
    to->count_new_urg = from->count_new_urg;
    to->urg_seen = from->urg_seen;
    to->urg_ptr = from->urg_ptr;
    to->window = from->window;
    to->list = from->list;
    to->listtail = from->listtail;
}

/* Hands libnids's stream to the C# handler as a copy, then takes back which data it asked for. */
static void tcp_callback(struct tcp_stream *a_tcp, void **params)
{
    struct cs_tcp_stream s;

    s.addr = a_tcp->addr;
    s.nids_state = a_tcp->nids_state;
    s.listeners = a_tcp->listeners;
    copy_half(&s.client, &a_tcp->client);
    copy_half(&s.server, &a_tcp->server);
    s.next_node = a_tcp->next_node;
    s.prev_node = a_tcp->prev_node;
    s.hash_index = a_tcp->hash_index;
    s.next_time = a_tcp->next_time;
    s.prev_time = a_tcp->prev_time;
    s.read = a_tcp->read;
    s.next_free = a_tcp->next_free;

    running_stream = a_tcp;
    tcp_handler(&s, params);
    running_stream = NULL;

    a_tcp->client.collect = s.client.collect;
    a_tcp->client.collect_urg = s.client.collect_urg;
    a_tcp->server.collect = s.server.collect;
    a_tcp->server.collect_urg = s.server.collect_urg;
}

void N_register_tcp(cs_tcp_handler handler)
{
    tcp_handler = handler;
    nids_register_tcp(tcp_callback);
}

void N_discard(struct cs_tcp_stream *stream, int num)
{
    (void) stream;
    nids_discard(running_stream, num);
}

char *AdresToStr(struct tuple4 addr)
{
    char *text = malloc(64);
    struct in_addr s = { addr.saddr }, d = { addr.daddr };

    snprintf(text, 64, "%s,%u,", inet_ntoa(s), addr.source);
    snprintf(text + strlen(text), 64 - strlen(text), "%s,%u", inet_ntoa(d), addr.dest);
    return text;
}

char *int_ntoa(u_int x)
{
    struct in_addr a = { x };

    return strdup(inet_ntoa(a));
}
